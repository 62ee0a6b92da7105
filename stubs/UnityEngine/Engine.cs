// Stand-in for Unity's engine statics that the game's scripts call (shared/unity-surface.md).
// There is no device: the host sets the device values, the frame time and the input each frame,
// and what the game asks of the platform is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool isEditor;
		public static bool quit_requested;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Quit"); quit_requested = true; }
		public static void CaptureScreenshot(string file, int size) { Console.WriteLine("CaptureScreenshot " + file + " " + size); }
	}

	public static class Screen
	{
		public static int width, height;
		public static float dpi;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize;
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public enum KeyCode { A, Escape, Space, Tab }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static List<KeyCode> keys_down = new List<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyDown(KeyCode key) { return keys_down.Contains(key); }
	}
}
