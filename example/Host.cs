/*
 * Turns text commands into game input. Main reads standard input line by line, echoes each command
 * and hands it to Run, which parses the words and numbers and calls one helper. Click, Type, Tap,
 * Drag, Pinch, Stick and Wait move the game on only through Step. Step sets the simulated mouse,
 * runs one engine frame and gives a freshly loaded scene its first frame at once. The last pointer
 * position and press state live in two static fields that later steps reuse.
 */
using System;
using System.Globalization;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine host: loads scenes from the scene table, runs frames at 60 a second and turns a
/// player's commands into input. The tests drive the game through the same calls.
/// </summary>
public static class Host
{
	static Vector3 mouse = new Vector3(400, 300, 0);
	static bool held;

	public static void Main()
	{
		Start(0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Text after # is a comment, and a line that is empty after trimming is skipped
			// without running a frame.
			line = line.Split('#')[0].Trim();
			if (line.Length > 0)
			{
				Engine.Print("> " + line);
				// Only index and format errors become "bad command"; for example, "stick 1" reads
				// n[2] past the end. A word that is not a number becomes NaN rather than throwing,
				// so "wait x" runs no frames, because i < NaN is false.
				try
				{
					Run(line);
				}
				catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
				{
					Engine.Print("bad command: " + line);
				}
			}
		}
	}

	public static void Start(int scene)
	{
		// The builder is installed before the first load. QuitRequested is cleared because Step
		// does nothing while it is set.
		Engine.SceneBuilder = Scenes.Build;
		Engine.QuitRequested = false;
		Engine.LoadScene(scene);
		Step(mouse, false);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// n holds each argument as a number, or NaN where it does not parse; name joins all
		// arguments. "tap 400 300" yields two numbers, so it taps at those pixels. "drag Domino0
		// 10 -5" yields NaN, 10, -5, so it drags the named object by the last two numbers.
		float[] n = w.Skip(1).Select(x => float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		string name = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "click": Click(name); break;
			// The first word is the path and the rest is the text, so a path used with type cannot
			// contain a space.
			case "type": Type(w[1], string.Join(" ", w.Skip(2))); break;
			case "tap": if (n.Length == 2 && !float.IsNaN(n[0])) Tap(n[0], n[1]); else Tap(name); break;
			case "drag": if (n.Length == 4 && !float.IsNaN(n[0])) Drag(n[0], n[1], n[2], n[3]); else Drag(string.Join(" ", w.Skip(1).SkipLast(2)), n[n.Length - 2], n[n.Length - 1]); break;
			case "pinch": Pinch(n[0]); break;
			case "stick": Stick(n[0], n[1], n[2]); break;
			case "wait": Wait(n[0]); break;
			case "show": Show(name); break;
			default: Engine.Print("unknown command: " + w[0]); break;
		}
	}

	static void Step(Vector3 position, bool pressed)
	{
		if (Engine.QuitRequested)
			return;
		mouse = position;
		held = pressed;
		Input.SetMouse(position, pressed);
		// A changed load count means this frame switched scenes. The recursive Step then runs one
		// more frame with the same pointer.
		int loads = Engine.Loads;
		Engine.Frame();
		// A new scene gets its first frame at once, so its Start texts show.
		if (Engine.Loads != loads)
			Step(position, pressed);
	}

	public static void Wait(float seconds)
	{
		// The wait is rounded to whole frames at 60 a second: 0.5 gives 30 frames, and 0.01 rounds
		// 0.6 up to one.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Step(mouse, held);
	}

	/// <summary>
	/// Presses the active button with that name, or whose label reads so, after a frame: as in
	/// Unity, a new object's Start runs before the event system handles a click.
	/// </summary>
	public static void Click(string name)
	{
		Step(mouse, false);
		// A button whose name matches exactly wins over one whose label matches. The label is read
		// only from child 0, which is where Scenes puts a button template's Label.
		Button button = Engine.FindAll<Button>().FirstOrDefault(b => b.name == name)
			?? Engine.FindAll<Button>().FirstOrDefault(b => b.transform.childCount > 0 && b.transform.GetChild(0).GetComponent<Text>() is Text t && t.text == name);
		if (button == null)
		{
			Engine.Print("no button " + name);
			return;
		}
		EventSystem.current.currentSelectedGameObject = button.gameObject;
		try
		{
			button.onClick.Invoke();
		}
		catch (Exception e)
		{
			// A listener's exception is printed by type and message, and the closing Step still
			// runs, so the script goes on.
			Engine.Print(e.GetType().Name + ": " + e.Message);
		}
		Step(mouse, false);
	}

	public static void Type(string name, string text)
	{
		GameObject g = Find(name);
		if (g != null && g.GetComponent<Text>() != null)
			g.GetComponent<Text>().text = text;
		else if (g != null && g.GetComponent<InputField>() != null)
			g.GetComponent<InputField>().text = text;
		else
			Engine.Print("no field " + name);
		Step(mouse, false);
	}

	public static void Tap(float x, float y)
	{
		Step(new Vector3(x, y, 0), true);
		Step(new Vector3(x, y, 0), false);
	}

	public static void Tap(string name)
	{
		Vector3 p;
		if (OnScreen(name, out p))
			Tap(p.x, p.y);
	}

	public static void Drag(float x, float y, float dx, float dy)
	{
		Vector3 start = new Vector3(x, y, 0);
		Step(start, true);
		// The drag presses at the start, holds for 20 frames that each move a twentieth of the
		// offset, then releases at the end. For example, drag 100 200 40 0 moves 2 px a frame and
		// releases at 140, 200 after 22 frames.
		for (int i = 1; i <= 20; i++)
			Step(start + new Vector3(dx, dy, 0) * (i / 20f), true);
		Step(start + new Vector3(dx, dy, 0), false);
	}

	public static void Drag(string name, float dx, float dy)
	{
		Vector3 p;
		if (OnScreen(name, out p))
			Drag(p.x, p.y, dx, dy);
	}

	/// <summary>Two fingers move d pixels apart in one frame (negative: together).</summary>
	public static void Pinch(float d)
	{
		// The smaller of the two finger spans is always 200 px. For d = 50, half is 125: the
		// fingers sit at 275 and 525, having moved 25 px apart each from 300 and 500. For d = -50,
		// half is 100: the fingers sit at 300 and 500, having come 25 px together from 275 and
		// 525.
		float half = (200 + Math.Max(0, -d) + d) / 2;
		Input.SetTouches(
			new Touch { position = new Vector2(400 - half, 300), deltaPosition = new Vector2(-d / 2, 0) },
			new Touch { position = new Vector2(400 + half, 300), deltaPosition = new Vector2(d / 2, 0) });
		Step(mouse, false);
	}

	public static void Stick(float h, float v, float seconds)
	{
		CnInputManager.Hold(h, v);
		Wait(seconds);
		CnInputManager.Hold(0, 0);
		Step(mouse, false);
	}

	/// <summary>An active object by name, or by path "Parent/Child".</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		// Later parts must be direct children that are active in the hierarchy, and any miss makes
		// the result null. For example, "ColorPanel/Red" finds the Red button.
		GameObject g = GameObject.Find(parts[0]);
		foreach (string part in parts.Skip(1))
		{
			Transform child = g == null ? null : g.transform.Cast<Transform>().FirstOrDefault(c => c.name == part && c.gameObject.activeInHierarchy);
			g = child == null ? null : child.gameObject;
		}
		return g;
	}

	static bool OnScreen(string name, out Vector3 point)
	{
		GameObject g = Find(name);
		point = g == null || Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(g.transform.position);
		if (g == null)
			Engine.Print("no object " + name);
		return g != null;
	}

	/// <summary>NAME and its children: position, rotation, colours, state.</summary>
	public static void Show(string name)
	{
		GameObject g = Find(name);
		if (g == null)
			Engine.Print("no object " + name);
		else
			Show(g, "");
	}

	static void Show(GameObject g, string indent)
	{
		string line = indent + g.name + " " + g.transform.position + " rot " + g.transform.rotation.eulerAngles + (g.activeSelf ? "" : " inactive");
		foreach (Component c in g.GetComponents<Component>())
		{
			// Each component adds at most one part, from the first type it matches; colliders
			// appear only when they are disabled.
			if (c is Rigidbody b)
				line += string.Format(CultureInfo.InvariantCulture, " | {0} mass {1} velocity {2}", b.isKinematic ? "kinematic" : "moving", b.mass, b.velocity);
			else if (c is Renderer r)
				line += (r.enabled ? "" : " | hidden") + string.Concat(r.materials.Select(m => " | " + m.name + " " + m.color));
			else if (c is Light l)
				line += " | light " + l.intensity.ToString(CultureInfo.InvariantCulture);
			else if (c is Camera cam)
				line += string.Format(CultureInfo.InvariantCulture, " | camera {0} {1}", cam.orthographic ? "size" : "fov", cam.orthographic ? cam.orthographicSize : cam.fieldOfView);
			else if (c is Text t)
				line += " | text " + t.text + " " + t.color;
			else if (c is InputField f)
				line += " | text " + f.text;
			else if (c is Collider col && !col.enabled)
				line += " | collider off";
		}
		Engine.Print(line);
		// Children print after their parent, two spaces deeper. There is no active check, so
		// inactive children still appear, marked inactive.
		foreach (Transform child in g.transform)
			Show(child.gameObject, indent + "  ");
	}
}
