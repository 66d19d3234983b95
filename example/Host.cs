/*
 * Drives the game from text commands. Launch resets the engine, registers the five scenes under
 * their names and loads Intro. Execute echoes a command, runs it and appends the engine's logs.
 * Run maps the first word to an action: click, open, close, tap, drag and key are followed by one
 * Engine.Frame, wait advances time itself, and show, prefs, seed and unknown words return without
 * a frame. Objects are looked up by name in Engine.Objects order, with NAME#K for the K-th match,
 * and an exception from a command becomes an error line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: registers the scenes, loads the first one and turns each command line into
/// frames, presses, taps and readings (see the README for the commands).
/// </summary>
public class Host
{
	public string Launch()
	{
		Engine.Reset();
		Engine.RegisterScene("Intro", Scenes.Intro);
		Engine.RegisterScene("Village", Scenes.Village);
		Engine.RegisterScene("Battle", Scenes.Battle);
		Engine.RegisterScene("Dungeon", Scenes.Dungeon);
		Engine.RegisterScene("PvpBattle", Scenes.PvpBattle);
		Engine.LoadScene("Intro");
		return Drain(new StringBuilder()).ToString();
	}

	public string Execute(string line)
	{
		var output = new StringBuilder("> " + line + "\n");
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns an empty string, without even its echo, and leaves pending logs for
		// the next drain.
		if (words.Length == 0) return "";
		try
		{
			Run(words, output);
		}
		catch (Exception e)
		{
			output.AppendLine("error: " + e.Message);
		}
		return Drain(output).ToString();
	}

	static StringBuilder Drain(StringBuilder output)
	{
		// Logs are cleared after they are copied, so each one is reported once.
		foreach (string log in Engine.Logs) output.AppendLine("log: " + log);
		Engine.Logs.Clear();
		return output;
	}

	void Run(string[] words, StringBuilder output)
	{
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "click":
				// Words after the method name are joined back with single spaces and converted by
				// Value. With no such words, the message is sent without an argument.
				if (!Engine.Send(Active(words[1]), words[2], words.Length > 3 ? Value(string.Join(" ", words.Skip(3))) : null))
					output.AppendLine("no method " + words[2] + " on " + words[1]);
				break;
			case "open":
				// open also matches inactive objects, so a hidden popup can be shown. close
				// matches only active ones.
				Named(words[1], false).SetActive(true);
				break;
			case "close":
				Active(words[1]).SetActive(false);
				break;
			case "tap":
				// Touched first moves the mouse onto the object. Then the three messages go in
				// press, release, click order.
				Touch(Touched(words[1]), "OnMouseDown", "OnMouseUp", "OnClick");
				break;
			case "drag":
				GameObject dragged = Touched(words[1]);
				Touch(dragged, "OnMouseDown");
				// The mouse moves between the press and the drag, so the drag and release messages
				// are sent with the mouse at world (x, y). For example, "drag Hero 2 -1" ends at
				// world (2, -1).
				Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), 0f));
				Engine.Send(dragged, "OnMouseDrag");
				Engine.Send(dragged, "OnMouseUp");
				break;
			case "key":
				// Any further words are ignored; only Escape is pressed.
				Engine.PressKey(KeyCode.Escape);
				break;
			case "show":
				Show(words.Length > 1 ? Active(words[1]) : null, output);
				return;
			case "prefs":
				foreach (var pref in PlayerPrefs.All) output.AppendLine(pref.Key + " = " + pref.Value);
				return;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(words[1]));
				return;
			default:
				output.AppendLine("unknown command " + words[0]);
				return;
		}
		// Reached only by the cases that break out of the switch.
		Engine.Frame();
	}

	static object Value(string text)
	{
		// int is tried first, so "3" becomes int 3, "0.5" becomes float 0.5 and "abc" stays a
		// string.
		if (int.TryParse(text, out int i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return text;
	}

	/// <summary>NAME or NAME#K, the K-th of that name.</summary>
	static GameObject Named(string spec, bool activeOnly)
	{
		string[] parts = spec.Split('#');
		// K counts from 1, so "Row#2" picks the second match. "#0" gives index -1, which
		// ElementAtOrDefault turns into null and so into an error. A non-number after # throws a
		// FormatException that Execute reports.
		int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		GameObject go = Engine.Objects.Where(o => o.name == parts[0] && (!activeOnly || o.activeInHierarchy)).ElementAtOrDefault(index);
		if (go == null) throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + spec);
		return go;
	}

	static GameObject Active(string spec) { return Named(spec, true); }

	static GameObject Touched(string nameOrTag)
	{
		// Matches either name or tag and takes the first active hit; there is no #K form here.
		GameObject go = Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && (o.name == nameOrTag || o.tag == nameOrTag));
		if (go == null) throw new ArgumentException("no active object " + nameOrTag);
		Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
		return go;
	}

	static void Touch(GameObject go, params string[] messages)
	{
		foreach (string message in messages) Engine.Send(go, message);
	}

	static void Show(GameObject root, StringBuilder output)
	{
		// With no root, only top-level objects start a tree, and objects with any hide flag are
		// left out at that level.
		IEnumerable<GameObject> shown = Engine.Objects.Where(o => o.activeInHierarchy && o.hideFlags == HideFlags.None
			&& (root == null ? o.transform.parent == null : o == root));
		foreach (GameObject go in shown) ShowTree(go, 0, output);
		// The currency line is added only for a full listing and only when a CoinManager instance
		// exists.
		if (root == null && CoinManager.Instance)
			output.AppendLine(string.Format("gold {0} rubies {1} stones {2}", CoinManager.Instance.Coins, CoinManager.Instance.Rubys, CoinManager.Instance.Stones));
	}

	static void ShowTree(GameObject go, int depth, StringBuilder output)
	{
		Vector3 p = go.transform.position;
		var line = new StringBuilder(new string(' ', depth * 2) + go.name);
		if (go.tag != "Untagged") line.Append(" [" + go.tag + "]");
		// Coordinates keep at most two decimals: 1.5 prints as 1.5, 2 as 2 and 1.256 as 1.26.
		line.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
		if (go.GetComponent<UILabel>() is UILabel label) line.Append(" text=\"" + label.text + "\"");
		if (go.GetComponent<tk2dTextMesh>() is tk2dTextMesh mesh) line.Append(" text=\"" + mesh.text + "\"");
		if (go.GetComponent<UISprite>() is UISprite sprite) line.Append(" sprite=" + sprite.spriteName);
		if (go.GetComponent<tk2dSprite>() is tk2dSprite tkSprite) line.Append(" sprite=" + tkSprite.spriteName);
		if (go.GetComponent<UISlider>() is UISlider slider) line.Append(string.Format(CultureInfo.InvariantCulture, " value={0:0.##}", slider.value));
		if (go.GetComponent<tk2dUIProgressBar>() is tk2dUIProgressBar bar) line.Append(string.Format(CultureInfo.InvariantCulture, " value={0:0.##}", bar.Value));
		output.AppendLine(line.ToString());
		// Children are found by scanning every object for this transform as parent, so their order
		// follows Engine.Objects. Inactive children and their subtrees are skipped, but hide flags
		// are not checked below the top level.
		foreach (GameObject child in Engine.Objects.Where(o => o.transform.parent == go.transform && o.activeInHierarchy))
			ShowTree(child, depth + 1, output);
	}
}
