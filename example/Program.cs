// The start: builds the splash scene, then reads commands, one a line, runs a frame after each and prints
// the active panels with their labels' texts. It ends at the end of input or when the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	private const float FrameTime = 0.1f;

	public static void Main()
	{
		Scenes.Start();
		Program.Print();
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3);
			switch (words[0])
			{
			case "click":
				Scenes.Find(words[1]).GetComponent<UIButton>().OnClick();
				break;
			case "type":
				Scenes.Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
				break;
			case "key":
				Input.Press(KeyCode.Escape);
				break;
			case "tap":
				Input.PressMouseButton(0);
				break;
			case "wait":
				for (float left = float.Parse(words[1], CultureInfo.InvariantCulture); left > FrameTime * 1.5f; left -= FrameTime)
				{
					Player.Step(FrameTime);
				}
				break;
			case "open":
				PanelManager.Instance.AddPanel(words[1]);
				break;
			default:
				Console.WriteLine("Commands: click PATH, type PATH TEXT, key escape, tap, wait SECONDS, open PANEL");
				break;
			}
			Player.Step(FrameTime);
			Program.Print();
		}
	}

	/// <summary>
	/// One line a panel: its name, then its labels' texts and its progress bar's value.
	/// </summary>
	private static void Print()
	{
		foreach (GameObject root in Scenes.Roots)
		{
			Program.Print(root.transform);
		}
		Console.WriteLine("--");
	}

	private static void Print(Transform transform)
	{
		if (!transform.gameObject.activeSelf)
		{
			return;
		}
		if (transform.gameObject.name.EndsWith("Panel"))
		{
			Console.WriteLine("[" + transform.gameObject.name + "]" + Program.Texts(transform));
		}
		foreach (Transform child in transform)
		{
			Program.Print(child);
		}
	}

	private static string Texts(Transform transform)
	{
		string texts = string.Empty;
		UILabel label = transform.GetComponent<UILabel>();
		if (label != null && label.text != string.Empty)
		{
			texts += " " + transform.gameObject.name + ": \"" + label.text + "\"";
		}
		UIProgressBar progressBar = transform.GetComponent<UIProgressBar>();
		if (progressBar != null)
		{
			texts += " " + transform.gameObject.name + ": " + progressBar.value.ToString("0.00", CultureInfo.InvariantCulture);
		}
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf && !child.gameObject.name.EndsWith("Panel"))
			{
				texts += Program.Texts(child);
			}
		}
		return texts;
	}
}
