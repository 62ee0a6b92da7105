using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Ralvelia.Host
{
	/// <summary>
	/// Unity's part: builds the scene objects the scripts look up, fills the inspector fields with
	/// blank clips and textures, sets a phone's device values, calls UnityManager.Awake and then
	/// runs frames, feeding touches and keys in the game's own 1280x720 UI coordinates.
	/// </summary>
	public class Scene
	{
		public const float FRAME = 1.0f / 60.0f;

		public UnityManager manager;
		public RGame game;
		public Camera overlay;

		/// <summary>
		/// Saved settings are read from and written to PlayerPrefs.txt in dir.
		/// </summary>
		public Scene(string dir)
		{
			GameObject.scene.Clear();
			Input.touches.Clear();
			Input.keys_down.Clear();
			Application.quit_requested = false;
			Application.isEditor = false;
			PreviewLabs.PlayerPrefs.path = Path.Combine(dir, "PlayerPrefs.txt");
			Screen.width = 960;
			Screen.height = 640;
			Screen.dpi = 326;
			SystemInfo.systemMemorySize = 2048;
			Time.time = 0;
			Time.deltaTime = FRAME;

			UnityAudioLayer audio = new GameObject("AudioLayer").AddComponent<UnityAudioLayer>();
			for (int i = 0; i < audio.sound_effects.Length; i++) audio.sound_effects[i] = AudioClip.Create(1.0f);
			for (int i = 0; i < audio.music_clips.Length; i++) audio.music_clips[i] = AudioClip.Create(120.0f);

			GameObject main = new GameObject("Main Camera");
			main.AddComponent<Camera>();
			main.AddComponent<UnityCamera>();
			main.transform.position = new Vector3(0, 0, -535);

			// The overlay camera looks at the UI plane, where world (x, -y) is the UI point (x, y).
			overlay = new GameObject("Overlay Camera").AddComponent<Camera>();
			overlay.transform.position = new Vector3(640, -360, -10);

			GameObject root = new GameObject("UnityManager");
			BoxCollider box = root.AddComponent<BoxCollider>();
			box.center = new Vector3(640, -360, 0);
			box.size = new Vector3(4000, 4000, 1);
			manager = root.AddComponent<UnityManager>();
			manager.render_layer = new GameObject[5];
			manager.render_layer_script = new UnityRenderLayer[5];
			for (int i = 0; i < 5; i++)
			{
				manager.render_layer[i] = new GameObject("Layer " + i);
				manager.render_layer[i].AddComponent<UnityRenderLayer>().material = new Material();
			}
			manager.low_texture = new Texture { name = "low" };
			manager.med_texture = new Texture { name = "med" };
			manager.hi_texture = new Texture { name = "hi" };

			Call("Awake");
			game = (RGame)typeof(UnityManager).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
		}

		private void Call(string method)
		{
			typeof(UnityManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(manager, null);
		}

		public bool Ended { get { return Application.quit_requested; } }

		/// <summary>
		/// Runs n frames with the touches given, in UI coordinates, held down.
		/// </summary>
		public void Frames(int n, params Vector2[] touches)
		{
			for (int f = 0; f < n && !Ended; f++)
			{
				Input.touches.Clear();
				foreach (Vector2 t in touches) Input.touches.Add(new Touch { position = ToPixels(t) });
				Time.deltaTime = FRAME;
				Time.time += FRAME;
				Call("Update");
				Call("LateUpdate");
				Input.keys_down.Clear();
			}
			Input.touches.Clear();
		}

		/// <summary>
		/// A touch for two frames, then one frame released: a menu hit-tests a touch while drawing
		/// and reads the result in the next frame's update, and acts on release.
		/// </summary>
		public void Tap(float x, float y)
		{
			Frames(2, new Vector2(x, y));
			Frames(1);
		}

		public void Key(KeyCode key)
		{
			Input.keys_down.Add(key);
			Frames(1);
		}

		public void Pause() { manager.OnApplicationPause(); }

		public void Quit() { manager.OnApplicationQuit(); }

		/// <summary>
		/// The screen pixel (origin bottom-left) whose overlay ray lands on the UI point.
		/// </summary>
		public Vector2 ToPixels(Vector2 ui)
		{
			float units = overlay.orthographicSize * 2.0f / Screen.height;
			Vector3 cam = overlay.transform.position;
			return new Vector2((ui.x - cam.x) / units + Screen.width * 0.5f, (-ui.y - cam.y) / units + Screen.height * 0.5f);
		}

		/// <summary>
		/// Runs a touch script, one command a line, until it ends, quits or the game quits; the
		/// game then saves as on leaving the application.
		/// </summary>
		public void Run(TextReader script)
		{
			string line;
			while (!Ended && (line = script.ReadLine()) != null)
			{
				string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				switch (w[0])
				{
					case "wait": Frames(Int(w[1])); break;
					case "tap": Tap(Int(w[1]), Int(w[2])); break;
					case "touch":
						List<Vector2> touches = new List<Vector2>();
						for (int i = 2; i + 1 < w.Length; i += 2) touches.Add(new Vector2(Int(w[i]), Int(w[i + 1])));
						Frames(Int(w[1]), touches.ToArray());
						Frames(1);
						break;
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
					case "pause": Pause(); break;
					case "quit": Quit(); return;
					default: throw new FormatException("unknown command: " + line);
				}
			}
			Quit();
		}

		private static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	}
}
