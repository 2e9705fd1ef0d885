// The console start of the game (what Unity's player does): sets the stand-in's paths, creates
// the game's start object (GameInterface), runs frames and plays typed commands from standard
// input, one a line:
//   click <path>            a UI node by its path from the canvas, e.g. RCStartPanel/BtnStart
//   type <path> <text>      sets the text of the InputField at that node
//   key <KeyCode>           a key press
//   swipe left|right|up|down
//   wait <seconds>          let the game run
//   ui                      print each open page and its visible nodes
//   quit
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		// Frames run after each command, so that its effect shows (half a second).
		const float CommandSeconds = 0.5f;

		public static int Main(string[] args)
		{
			Application.dataPath = Path.Combine(FindRoot(), "Assets");
			// The activity server that the game names is reached on this machine
			// (dotnet run --project stubs/ActivityServer).
			Engine.HostMap["app.activity.example"] = "127.0.0.1:9448";

			GameObject start = new GameObject("GameInterface");
			start.AddComponent<GameInterface>();
			// the main state loads the scene one step a frame behind the start screen (about two seconds)
			Engine.RunSeconds(3f);
			Console.Out.WriteLine("> ready (commands: click <path>, type <path> <text>, key <KeyCode>, swipe left|right|up|down, wait <s>, ui, quit)");

			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split(new char[] { ' ' }, 2);
				string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
				switch (parts[0])
				{
					case "quit":
						Engine.Quit();
						return 0;
					case "ui":
						Console.Out.Write(DescribeUI());
						break;
					case "wait":
						float seconds;
						if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
							Engine.RunSeconds(seconds);
						else
							Console.Out.WriteLine("> wait <seconds>");
						break;
					case "click":
						Transform node = UIManager.Instance.pCanvase.transform.Find(arg);
						if (node == null || !node.gameObject.activeInHierarchy)
						{
							Console.Out.WriteLine("> no visible node " + arg);
							break;
						}
						Engine.Click(node.gameObject);
						Engine.RunSeconds(CommandSeconds);
						break;
					case "type":
						string[] field = arg.Split(new char[] { ' ' }, 2);
						Transform input = UIManager.Instance.pCanvase.transform.Find(field[0]);
						UnityEngine.UI.InputField text = input == null ? null : input.GetComponent<UnityEngine.UI.InputField>();
						if (text == null || !input.gameObject.activeInHierarchy)
						{
							Console.Out.WriteLine("> no visible text field " + field[0]);
							break;
						}
						text.text = field.Length > 1 ? field[1] : string.Empty;
						Engine.RunSeconds(CommandSeconds);
						break;
					case "key":
						KeyCode key;
						if (Enum.TryParse(arg, true, out key))
						{
							Engine.PressKey(key);
							Engine.RunSeconds(CommandSeconds);
						}
						else
							Console.Out.WriteLine("> unknown key " + arg);
						break;
					case "swipe":
						Vector2 dir;
						switch (arg)
						{
							case "left": dir = Vector2.left; break;
							case "right": dir = Vector2.right; break;
							case "up": dir = Vector2.up; break;
							case "down": dir = Vector2.down; break;
							default:
								Console.Out.WriteLine("> swipe left|right|up|down");
								continue;
						}
						Engine.Swipe(dir);
						Engine.RunSeconds(CommandSeconds);
						break;
					default:
						Console.Out.WriteLine("> unknown command " + parts[0]);
						break;
				}
			}
			return 0;
		}

		// The folder holding Game.sln, looked for upward from the working folder and from the program.
		static string FindRoot()
		{
			foreach (string from in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
				{
					if (File.Exists(Path.Combine(dir.FullName, "Game.sln"))) return dir.FullName;
				}
			}
			return Directory.GetCurrentDirectory();
		}

		// Each open page under the canvas, then its visible nodes with their elements and texts.
		static string DescribeUI()
		{
			StringBuilder sb = new StringBuilder();
			Transform canvas = UIManager.Instance.pCanvase.transform;
			for (int i = 0; i < canvas.childCount; i++)
			{
				Transform page = canvas.GetChild(i);
				if (!page.gameObject.activeInHierarchy) continue;
				sb.Append("[").Append(page.name).Append("]\n");
				for (int j = 0; j < page.childCount; j++) DescribeNode(page.GetChild(j), page.GetChild(j).name, sb);
			}
			return sb.ToString();
		}

		static void DescribeNode(Transform node, string path, StringBuilder sb)
		{
			if (!node.gameObject.activeInHierarchy) return;
			StringBuilder line = new StringBuilder();
			foreach (Component c in node.GetComponents<Component>())
			{
				if (c is UIButton) line.Append(" button");
				else if (c is UIElement) line.Append(" ").Append(c.GetType().Name);
				UnityEngine.UI.Text text = c as UnityEngine.UI.Text;
				if (text != null) line.Append(" \"").Append(text.text).Append("\"");
			}
			if (line.Length > 0) sb.Append("  ").Append(path).Append(":").Append(line.ToString()).Append("\n");
			for (int i = 0; i < node.childCount; i++) DescribeNode(node.GetChild(i), path + "/" + node.GetChild(i).name, sb);
		}
	}
}
