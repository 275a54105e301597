// Stand-in for Unity's runtime services: Time, Screen, Input, Debug, Resources, Application (levels,
// data path) and WWW (file:// URLs), and the coroutine yield WaitForEndOfFrame.
using System;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.now; } }
	}

	/// <summary>The host sets the screen size.</summary>
	public static class Screen {
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public enum KeyCode { Escape, Home }

	/// <summary>No key is ever down here.</summary>
	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources {
		/// <summary>What the host registered under path (Engine.Register), else null.</summary>
		public static Object Load(string path) {
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data");

		/// <summary>Like Unity's, the folder exists once asked for; the host may point it elsewhere.</summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		/// <summary>Destroys the current objects at the end of the frame; the host builds the next level.</summary>
		public static void LoadLevel(string name) {
			foreach (GameObject go in Engine.scene) {
				if (go.transform.parent == null) Object.Destroy(go);
			}
			loadedLevelName = name;
			if (Engine.LevelLoaded != null) Engine.LevelLoaded(name);
		}
	}

	public sealed class WaitForEndOfFrame { }

	/// <summary>Reads file:// URLs at once; any other address is an error.</summary>
	public class WWW {
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : new UTF8Encoding(false).GetString(bytes); } }

		public WWW(string url) {
			if (!url.StartsWith("file://")) {
				error = "Unsupported URL " + url;
				return;
			}
			try {
				bytes = File.ReadAllBytes(url.Substring("file://".Length));
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}
}
