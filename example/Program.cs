/*
 * Main takes the starting scene from the first argument, then loops. After any scene change it
 * prints the scene's name, runs one empty frame and snapshots every object. Otherwise it reads a
 * line, hands it to Run and prints what differs from the last snapshot. A new Host.objects list is
 * the sign that a scene was loaded. The loop ends when input runs out or a script sets Host.quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads a scene, turns each typed line into a frame of input and prints
/// what the player would see change.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// FindIndex gives -1 for an unknown name, which Math.Max turns into 0, the first
		// registered scene.
		Host.Load(Math.Max(0, Host.Scenes.FindIndex(s => s.name == (args.Length > 0 ? args[0] : "Menu"))));
		List<GameObject> scene = null;
		Dictionary<GameObject, string> shown = null;
		string line = "";
		while (!Host.quit && line != null)
		{
			if (Host.objects != scene)
			{
				Console.WriteLine("scene " + Host.Scenes[Application.loadedLevel].name);
				// The empty frame lets Start run before the first snapshot is taken.
				Host.Frame(new string[0], 0);
				scene = Host.objects;
				shown = Shown();
			}
			else if ((line = Console.ReadLine()) != null)
			{
				try
				{
					Run(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("cannot: " + e.Message);
				}
				// A line that loaded another scene skips the diff; the next pass announces the new
				// scene instead.
				if (Host.objects != scene)
					continue;
				Dictionary<GameObject, string> now = Shown();
				foreach (var o in shown.Where(o => !now.ContainsKey(o.Key)))
					Console.WriteLine(o.Key.name + " destroyed");
				foreach (var o in now.Where(o => !shown.ContainsKey(o.Key) || shown[o.Key] != o.Value))
					Console.WriteLine(o.Key.name + (shown.ContainsKey(o.Key) ? ": " : " made: ") + o.Value);
				shown = now;
			}
		}
		if (Host.quit)
			Console.WriteLine("quit");
	}

	/// <summary>
	/// One line: the keys held for a frame (mouse0 is the left button, wheel+ and wheel- turn the
	/// wheel, *N repeats the frame N times), or click NAME, point NAME, move X Z, each a frame.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = string.Join(" ", words.Skip(1));
		string command = words.Length > 0 ? words[0] : "";
		if (command == "click")
			Host.Click(Find(name).GetComponent<Button>());
		else if (command == "point")
			Host.Point(name == "" ? null : Find(name));
		else if (command == "move")
			Find("Player").transform.position += new Vector3(Number(words[1]), 0, Number(words[2]));
		else
		{
			// A last word such as *3 repeats the frame three times; *x makes int.Parse throw, and
			// Main prints the message.
			int frames = words.Length > 0 && words[^1].StartsWith("*") ? int.Parse(words[^1].Substring(1)) : 1;
			float wheel = words.Contains("wheel+") ? 0.1f : words.Contains("wheel-") ? -0.1f : 0;
			string[] keys = words.Where(w => !w.StartsWith("*") && !w.StartsWith("wheel")).ToArray();
			for (int i = 0; i < frames && !Host.quit; i++)
				Host.Frame(keys, wheel);
			return;
		}
		// click, point and move each end with one empty frame so their effects reach the diff;
		// move with fewer than two numbers throws and is reported the same way.
		Host.Frame(new string[0], 0);
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	}

	static float Number(string word)
	{
		// Invariant culture keeps 1.5 meaning one and a half whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static Dictionary<GameObject, string> Shown()
	{
		return Host.objects.ToDictionary(o => o, o =>
		{
			List<string> parts = new List<string> { o.activeInHierarchy ? "shown" : "hidden" };
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			Canvas canvas = o.GetComponent<Canvas>();
			Animation animation = o.GetComponent<Animation>();
			AudioSource audio = o.GetComponent<AudioSource>();
			if (text != null)
				parts.Add("\"" + text.text.Replace("\n", "\\n") + "\" " + Colour(text.color));
			if (image != null)
				parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " " + Colour(image.color) + (image.enabled ? "" : " off"));
			if (canvas != null)
				parts.Add(canvas.enabled ? "canvas on" : "canvas off");
			if (animation != null)
				parts.Add("animation " + (animation.playing ?? "-"));
			if (audio != null)
				parts.Add(audio.isPlaying ? "plays " + audio.clip.name : "silent");
			return string.Join(", ", parts);
		});
	}

	static string Colour(Color c)
	{
		// Up to two decimals: white prints as rgba(1 1 1 1), half-transparent black as rgba(0 0 0
		// 0.5).
		return string.Format(CultureInfo.InvariantCulture, "rgba({0:0.##} {1:0.##} {2:0.##} {3:0.##})", c.r, c.g, c.b, c.a);
	}
}
