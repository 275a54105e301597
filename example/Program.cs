// The start: does Unity's part and no more. It builds each level's objects (what the scene would
// hold), runs frames, and prints what the screen shows until the Game level is loaded.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The camera is also kept in the static field so that the orthographicSize line in BuildLevel can
/// print it.
/// </summary>
static class Program {
	static Camera camera;
	static UILabel label;
	static UISlider slider;

	static void Main(string[] args) {
		// An argument like "1280x720" gives width 1280 and height 720; without an 'x' there is no
		// second part and Main throws.
		string[] size = (args.Length > 0 ? args[0] : "1920x1080").Split('x');
		Engine.Reset();
		Screen.width = int.Parse(size[0]);
		Screen.height = int.Parse(size[1]);
		Console.WriteLine("Screen " + Screen.width + "x" + Screen.height + ", data in " + Application.persistentDataPath);
		// Set before the first level is built, so every later level load also builds that level's
		// objects.
		Engine.LevelLoaded = BuildLevel;
		BuildLevel("Splash");
		string shownText = null;
		float shownValue = -1;
		// Stops once Game is loaded, or after 10000 frames at most.
		for (int frame = 0; Application.loadedLevelName != "Game" && frame < 10000; frame++) {
			Engine.Step();
			// label is null outside Sync, so progress prints only there, and only when the text or
			// the slider value has changed.
			if (label && (label.text != shownText || slider.sliderValue != shownValue)) {
				shownText = label.text;
				shownValue = slider.sliderValue;
				Console.WriteLine("  progress \"" + shownText + "\", slider " + shownValue.ToString("0.00"));
			}
		}
	}

	static void BuildLevel(string level) {
		Console.WriteLine("Level " + level);
		label = null;
		if (level == "Splash") {
			GameObject root = Engine.Build(() => {
				GameObject go = new GameObject("Splash");
				go.AddComponent<SplashView>().mCamera = camera = go.AddComponent<Camera>();
				return go;
			});
			Engine.Load(root);
		} else if (level == "Sync") {
			GameObject root = Engine.Build(() => {
				GameObject go = new GameObject("Sync");
				camera = go.AddComponent<Camera>();
				label = new GameObject("Label Progress").AddComponent<UILabel>();
				slider = new GameObject("Slider").AddComponent<UISlider>();
				label.transform.parent = go.transform;
				slider.transform.parent = go.transform;
				VersionController version = go.AddComponent<VersionController>();
				// Points the update server at the update folder beside the program.
				version.serverUrl = "file://" + Path.Combine(AppContext.BaseDirectory, "update");
				SyncViewer viewer = go.AddComponent<SyncViewer>();
				viewer.versionController = version;
				viewer.mCamera = camera;
				viewer.labelProgress = label;
				viewer.slider = slider;
				return go;
			});
			Engine.Load(root);
		} else {
			// Other levels build nothing here and skip the camera line.
			return;
		}
		Console.WriteLine("  camera orthographicSize " + camera.orthographicSize.ToString("0.###"));
	}
}
