using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: loads the Menu scene, then runs the commands read from standard input, one a line.
/// </summary>
public static class Host
{
	static void Main()
	{
		Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	/// <summary>Registers the scenes, loads "Menu" and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		EngineHost.Load("Menu");
		EngineHost.Frame();
	}

	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
				// Of the shown objects with that name, the one on top: the last made.
				GameObject target = EngineHost.Objects.LastOrDefault(o => o.name == arg && Shown(o));
				if (!target) { Console.WriteLine("no object " + arg); return; }
				Tap(target.transform.position, 0);
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(arg, true);
				EngineHost.Press(key);
				EngineHost.Frame();
				EngineHost.Release(key);
				EngineHost.Frame();
				break;
			case "drag":
				GameObject racket = EngineHost.Objects.FirstOrDefault(o => o.CompareTag("Racket"));
				if (!racket) { Console.WriteLine("no paddle here"); return; }
				Tap(new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), racket.transform.position.y), 1);
				break;
			case "wait":
				EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "background":
			case "foreground":
				EngineHost.Broadcast("OnApplicationPause", words[0] == "background");
				break;
			case "show":
				foreach (string shown in Show()) Console.WriteLine(shown);
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	/// <summary>The mouse pressed over a world point, held for some frames, then released.</summary>
	static void Tap(Vector3 world, int heldFrames)
	{
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(world));
		EngineHost.Press(KeyCode.Mouse0);
		for (int i = 0; i <= heldFrames; i++) EngineHost.Frame();
		EngineHost.Release(KeyCode.Mouse0);
		EngineHost.Frame();
	}

	/// <summary>What the main camera shows: a line for each visible Text, Image and SpriteRenderer.</summary>
	public static IEnumerable<string> Show()
	{
		Plane[] view = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		return EngineHost.Objects.Where(o => o.transform.parent == null).SelectMany(o => Lines(o.transform, o.name, view)).ToList();
	}

	/// <summary>Active, and not at scale zero: what `show` lists and `click` may tap.</summary>
	static bool Shown(GameObject o) => o.activeInHierarchy && o.transform.lossyScale.x != 0 && o.transform.lossyScale.y != 0;

	static IEnumerable<string> Lines(Transform t, string path, Plane[] view)
	{
		GameObject go = t.gameObject;
		if (!Shown(go)) yield break;
		Vector3 p = t.position;
		string at = string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", p.x, p.y);
		Bounds bounds = t is RectTransform rect
			? new Bounds(p, Vector3.Scale(rect.sizeDelta, t.lossyScale))
			: go.GetComponent<Renderer>() ? go.GetComponent<Renderer>().bounds : new Bounds(p, Vector3.zero);
		bool inView = GeometryUtility.TestPlanesAABB(view, bounds);
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (inView && image && image.enabled && image.color.a > 0) yield return path + " [" + (image.sprite ? image.sprite.name : "") + "] " + at;
		if (inView && sprite && sprite.color.a > 0) yield return path + " [" + (sprite.sprite ? sprite.sprite.name : "") + "] " + at;
		if (inView && text && text.enabled && text.color.a > 0) yield return path + ": " + text.text;
		for (int i = 0; i < t.childCount; i++)
			foreach (string line in Lines(t.GetChild(i), path + "/" + t.GetChild(i).name, view)) yield return line;
	}
}
