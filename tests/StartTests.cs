/*
 * Tests startup, where a splash screen loads the Sync level and then Game. Sync uses a
 * VersionController that copies the files listed in stubs/update/version.txt into a temporary
 * persistentDataPath. The class implements VersionController.UINotify and appends each progress
 * report to reports as message, percent and ";". Dispose deletes the temporary folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest, VersionController.UINotify, IDisposable {
	/// <summary>
	/// The field initializer runs before each test body, giving every test its own fresh data
	/// folder.
	/// </summary>
	readonly string data = Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	string reports;
	void VersionController.UINotify.onVersionUpdate(string message, float percent) { reports += message + percent + ";"; }
	void VersionController.UINotify.onVersionUpdateFinished() { }
	public void Dispose() { Directory.Delete(data, true); }

	/// <summary>The repo's update server folder, found above the test binaries.</summary>
	static string Server() {
		// Walks up parent folders from the test binaries until one contains stubs/update.
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs/update"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, "stubs/update");
	}

	/// <summary>The Sync level's objects, as example/Program.cs builds them.</summary>
	static SyncViewer Sync(string url) => Scene(() => {
		GameObject go = new GameObject("Sync");
		SyncViewer viewer = go.AddComponent<SyncViewer>();
		viewer.mCamera = go.AddComponent<Camera>();
		viewer.labelProgress = Child<UILabel>(go, "Label Progress");
		viewer.slider = Child<UISlider>(go, "Slider");
		viewer.versionController = go.AddComponent<VersionController>();
		viewer.versionController.serverUrl = url;
		return viewer;
	});

	[Fact]
	public void SplashFitsCameraThenLoadsSyncAfterOneSecond() {
		SplashView splash = Scene(() => {
			GameObject go = new GameObject("Splash");
			go.AddComponent<SplashView>().mCamera = go.AddComponent<Camera>();
			return go.GetComponent<SplashView>();
		});
		// The splash fits the camera at once: orthographic size 0.9.
		Assert.Equal(0.9f, splash.mCamera.orthographicSize, 3);
		Engine.Run(1);
		Assert.Null(Application.loadedLevelName);
		Engine.Step();
		Assert.Equal("Sync", Application.loadedLevelName);
	}

	[Fact]
	public void SyncDownloadsCountsToHundredThenLoadsGameOnce() {
		int games = 0;
		Engine.LevelLoaded = level => games += level == "Game" ? 1 : 0;
		SyncViewer sync = Sync("file://" + Server());
		Engine.Run(0.1f);
		// Starts from whatever percent 0.1 s has reached; each step must raise the slider by
		// exactly 1 % and show the file and percent, with Game not loaded before 100.
		for (float p = MathF.Round(sync.slider.sliderValue * 100); p < 100; p++) {
			Assert.Equal("正在下载 hero_names.txt " + p + "%", sync.labelProgress.text);
			Assert.Equal(0, games);
			Engine.Step();
			Assert.Equal((p + 1) / 100, sync.slider.sliderValue, 3);
		}
		Engine.Run(1);
		Assert.Equal("正在下载 hero_names.txt 100%", sync.labelProgress.text);
		Assert.Equal(1, games);

		string[] listed = File.ReadAllLines(Path.Combine(Server(), "version.txt"));
		Assert.Equal(listed[0], File.ReadAllText(Path.Combine(data, "version.txt")));
		for (int i = 1; i < listed.Length; i++)
			Assert.Equal(File.ReadAllText(Path.Combine(Server(), listed[i])), File.ReadAllText(Path.Combine(data, listed[i])));

		VersionController again = new GameObject().AddComponent<VersionController>();
		again.serverUrl = "file://" + Server();
		again.Notify = this;
		// A second check against the same server finds nothing newer and reports once, at percent
		// 1.
		again.startCheckVersion();
		Engine.Step();
		Assert.Equal("版本已是最新 {0}%1;", reports);
	}

	[Fact]
	public void SyncShowsServerErrorAndStays() {
		SyncViewer sync = Sync("file:///no/such/server");
		// With no server, the label shows the failing version.txt path and no level is loaded.
		Engine.Run(3);
		Assert.Contains("/no/such/server/version.txt", sync.labelProgress.text);
		Assert.Null(Application.loadedLevelName);
	}
}
