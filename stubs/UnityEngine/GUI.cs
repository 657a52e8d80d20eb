// A plain stand-in of the Unity engine's immediate-mode GUI: the screen is standard output, one
// line for each control drawn. Buttons are never pressed here; MotorBike_Engine.cs reads the
// touches itself.
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static void Label (Rect position, string text)
		{
			Console.WriteLine("Label " + position + " " + text);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static bool RepeatButton (Rect position, string text, GUIStyle style)
		{
			Console.WriteLine("RepeatButton " + position + " " + text);
			return false;
		}

		public static bool Button (Rect position, Texture image, GUIStyle style)
		{
			Console.WriteLine("Button " + position + " " + image.name);
			return false;
		}
	}
}
