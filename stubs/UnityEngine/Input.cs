// A plain stand-in of the Unity engine's input, time, platform and screen: the example sets each
// frame's keys, touches and settings, and MotorBike_Engine.cs reads them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<string> keys = new HashSet<string>();
		static HashSet<string> lastKeys = new HashSet<string>();
		static Touch[] touches = new Touch[0];

		// Starts a new frame: the keys held in it and its touches.
		public static void SetFrame (IEnumerable<string> held, Touch[] frameTouches)
		{
			lastKeys = keys;
			keys = new HashSet<string>(held);
			touches = frameTouches;
		}

		public static bool GetKey (string name)
		{
			return keys.Contains(name);
		}

		public static bool GetKeyDown (string name)
		{
			return keys.Contains(name) && !lastKeys.Contains(name);
		}

		public static bool GetKeyUp (string name)
		{
			return !keys.Contains(name) && lastKeys.Contains(name);
		}

		public static float GetAxis (string axisName)
		{
			if (axisName == "Vertical")
				return (GetKey("w") ? 1 : 0) - (GetKey("s") ? 1 : 0);
			if (axisName == "Horizontal")
				return (GetKey("d") ? 1 : 0) - (GetKey("a") ? 1 : 0);
			return 0;
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index)
		{
			return touches[index];
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform;
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}
}
