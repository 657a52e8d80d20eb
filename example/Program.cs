// The engine's part for MotorBike_Engine.cs, and no more: it builds the bike's objects as a scene
// would, feeds each frame's keys, touches and what physics would report, calls Start, Update and
// OnGUI, and prints the result. Physics is not simulated: speed, wheel rpm and height come from
// the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Stands in for a scene holding one bike. The fields keep the last v, rpm and y read, so they
/// carry over into lines that omit them, while keys and touches are rebuilt on every line.
/// </summary>
public class BikeScene
{
	public readonly MotorBike_Engine Bike;
	float velocity;
	float rpm;
	float height = 0.5f;

	public BikeScene (bool phone)
	{
		// No code in Frame changes this, so each input line stands for one 0.02 s frame.
		Time.deltaTime = 0.02f;
		Screen.width = 960;
		Screen.height = 640;
		Application.platform = phone ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Input is static. This call clears the keys and touches that a previous scene left
		// behind, so that the first Frame compares its keys against an empty set and counts every
		// key in it as just pressed.
		Input.SetFrame(new string[0], new Touch[0]);

		GameObject bikeObject = new GameObject();
		bikeObject.AddComponent<Rigidbody>();
		bikeObject.AddComponent<AudioSource>();
		Bike = bikeObject.AddComponent<MotorBike_Engine>();

		Bike.Body = new GameObject();
		// The brake light is read at index 8 by Status and by the tests, so the array must have at
		// least nine entries.
		Material[] materials = new Material[9];
		for (int i = 0; i < materials.Length; i++)
			materials[i] = new Material();
		Bike.Body.AddComponent<Renderer>().sharedMaterials = materials;
		Bike.WheelSteer = new GameObject();
		Bike.FrontPart = new GameObject();
		Bike.FrontWheelMesh = new GameObject();
		Bike.BackWheelMesh = new GameObject();
		Bike.FrontWheel = Wheel(0.7f);
		Bike.BackWheel = Wheel(-0.7f);
		Bike.FrontLight = new GameObject().AddComponent<Light>();
		Bike.FrontLight.enabled = false;
		Bike.StandaloneCamera = new GameObject();
		Bike.MobileCamera = new GameObject();
		// The standalone camera stays active, which is the GameObject default. A frame can then
		// switch between the two cameras.
		Bike.MobileCamera.active = false;
		Bike.MapTerrain = new GameObject();
		Bike.RedLightON = new Color(1, 0, 0, 1);
		Bike.RedLightOFF = new Color(0.2f, 0, 0, 1);
		// Starts the brake light in its off colour, so Status reports off until braking sets
		// RedLightON.
		materials[8].color = Bike.RedLightOFF;
		Bike.ButtonRearUp = new Texture { name = "ButtonRearUp" };
		Bike.ButtonRearDown = new Texture { name = "ButtonRearDown" };
		Bike.GUIAccelerate = new GUIStyle();
		Bike.GUIBrake = new GUIStyle();
		Bike.GUIRear = new GUIStyle();
		Bike.GUIStuntButton = new GUIStyle();
		Bike.GUIArrowLeft = new GUIStyle();
		Bike.GUIArrowRight = new GUIStyle();
		Bike.GUIStyleSpeed = new GUIStyle();

		// Start is called only after every reference and style above has been assigned.
		Bike.Start();
	}

	/// <summary>
	/// Places a wheel 0.7 ahead of or behind the origin. The 0.35 radius and 0.2 suspension
	/// distance set here determine where the wheel meshes come to rest.
	/// </summary>
	static WheelCollider Wheel (float z)
	{
		GameObject wheelObject = new GameObject();
		wheelObject.transform.position = new Vector3(0, 0, z);
		WheelCollider wheel = wheelObject.AddComponent<WheelCollider>();
		wheel.radius = 0.35f;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	// One frame from one input line: keys held, v=, rpm=, y= and touch=X,Y,PHASE words.
	public string Frame (string line)
	{
		List<string> keys = new List<string>();
		List<Touch> touches = new List<Touch>();
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// A word with no '=' is a key name. v, rpm, y and touch set values, and any other
			// name=value word is ignored.
			string[] pair = word.Split('=');
			if (pair.Length == 1)
				keys.Add(word);
			else if (pair[0] == "v")
				velocity = Number(pair[1]);
			else if (pair[0] == "rpm")
				rpm = Number(pair[1]);
			else if (pair[0] == "y")
				height = Number(pair[1]);
			else if (pair[0] == "touch")
			{
				string[] parts = pair[1].Split(',');
				Touch touch = new Touch();
				touch.position = new Vector2(Number(parts[0]), Number(parts[1]));
				// Enum.Parse is case-sensitive and throws on a name that is not a TouchPhase
				// member.
				touch.phase = Enum.Parse<TouchPhase>(parts[2]);
				touches.Add(touch);
			}
		}
		// Replaces the previous frame's keys, so GetKeyDown and GetKeyUp compare this line with
		// the line before it.
		Input.SetFrame(keys, touches.ToArray());
		// Velocity is set only along z, so its magnitude equals the absolute value of v.
		Bike.rigidbody.velocity = new Vector3(0, 0, velocity);
		Bike.FrontWheel.rpm = rpm;
		Bike.BackWheel.rpm = rpm;
		Bike.FrontWheel.center = new Vector3(0, height, 0);
		Bike.BackWheel.center = new Vector3(0, height, 0);

		// Update runs before OnGUI, so the GUI draws this frame's values. Its stub GUI lines print
		// before the status line that Main writes.
		Bike.Update();
		Bike.OnGUI();
		return Status();
	}

	/// <summary>
	/// Summarises one frame on a single line, formatting each float with up to three decimals
	/// through Text.
	/// </summary>
	string Status ()
	{
		return "Speed " + Bike.Speed
			+ " | motor " + Text(Bike.FrontWheel.motorTorque)
			+ " | brake " + Text(Bike.FrontWheel.brakeTorque) + " / " + Text(Bike.BackWheel.brakeTorque)
			+ " | steer " + Text(Bike.FrontWheel.steerAngle)
			+ " | bar " + Text(Bike.WheelSteer.transform.localEulerAngles.z)
			+ " part " + Text(Bike.FrontPart.transform.localEulerAngles.z)
			+ " | tilt " + Text(Bike.transform.localEulerAngles.z)
			+ " lean " + Text(Bike.transform.localEulerAngles.x)
			+ " | headlight " + (Bike.FrontLight.enabled ? "on" : "off")
			+ " | brake light " + (Bike.Body.renderer.sharedMaterials[8].color.Equals(Bike.RedLightON) ? "on" : "off")
			+ " | camera " + (Bike.MobileCamera.active ? "mobile" : "standalone")
			+ " terrain " + (Bike.MapTerrain.active ? "on" : "off")
			+ " | volume " + Text(Bike.audio.volume) + " pitch " + Text(Bike.audio.pitch)
			+ " | wheels " + Text(Bike.FrontWheelMesh.transform.position.y) + " / " + Text(Bike.BackWheelMesh.transform.position.y);
	}

	/// <summary>
	/// The invariant culture parses "10.3" the same way under any locale. Text that is not a number
	/// throws FormatException.
	/// </summary>
	static float Number (string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Adding 0 turns a negative zero into 0.
	static string Text (float value)
	{
		return (value + 0f).ToString("0.###", CultureInfo.InvariantCulture);
	}
}

public static class Program
{
	public static void Main (string[] args)
	{
		// The argument "--phone" anywhere on the command line selects Android; otherwise the
		// platform is LinuxPlayer. Each stdin line runs one frame until end of input.
		BikeScene scene = new BikeScene(Array.IndexOf(args, "--phone") >= 0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(scene.Frame(line));
	}
}
