// Stand-in for the Unity player: reads typed commands (see README.md) and drives the engine's frames,
// taps, drags and keys, until "quit", the end of input or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Player
	{
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			{
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0) continue;
				if (w[0] == "quit") break;
				try { Do(w, output); }
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is System.Collections.Generic.KeyNotFoundException)
				{
					output.WriteLine("? " + line);
				}
			}
		}

		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		static void Do(string[] w, TextWriter output)
		{
			switch (w[0])
			{
				case "load":
					Application.LoadLevel(int.Parse(w[1]));
					Engine.Frame();
					Engine.Frame();
					break;
				case "tap":
					Drag(F(w[1]), F(w[2]), F(w[1]), F(w[2]));
					Engine.Frame();
					break;
				case "drag":
					Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
					Engine.Frame();
					break;
				case "key":
					Input.PressKey(w[1]);
					Engine.Frame();
					Engine.Frame();
					break;
				case "wait":
					Engine.Run(F(w[1]));
					break;
				case "show":
					Show(w.Length > 1 ? GameObject.Find(w[1]) : null, output);
					break;
				default:
					output.WriteLine("? " + string.Join(" ", w));
					break;
			}
		}

		public static void Drag(float x, float y, float x2, float y2)
		{
			UICamera.Press(new Vector2(x, y));
			Engine.Frame();
			UICamera.Release(new Vector2(x2, y2));
			Engine.Frame();
		}

		/// <summary>Each visible label's text and sprite's name, with its tint, a sprite's fill and its screen point, on screen.</summary>
		public static void Show(GameObject root, TextWriter output)
		{
			var widgets = root != null ? root.GetComponentsInChildren<UIWidget>() : Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<UIWidget>()).ToArray();
			foreach (UIWidget widget in widgets)
			{
				Vector3 scale = widget.transform.lossyScale;
				if (!widget.enabled || widget.color.a <= 0f || scale.x == 0f || scale.y == 0f) continue;
				Vector3 p = Camera.main.WorldToScreenPoint(widget.transform.position);
				if (p.x < 0f || p.x > Screen.width || p.y < 0f || p.y > Screen.height) continue;
				string what = widget is UILabel l ? "\"" + l.text + "\"" : widget is UISprite s ? "[" + s.spriteName + "]" : null;
				if (what == null) continue;
				Color c = widget.color;
				if (c.r != 1f || c.g != 1f || c.b != 1f || c.a < 1f)
					what += " #" + Hex(c.r) + Hex(c.g) + Hex(c.b) + (c.a < 1f ? Hex(c.a) : "");
				if (widget is UISprite sprite && sprite.fillAmount < 1f)
					what += " fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
				output.WriteLine($"{widget.name} {what} at {p.x:0}, {p.y:0}");
			}
		}

		static string Hex(float channel) => ((int)Math.Round(channel * 255f, MidpointRounding.AwayFromZero)).ToString("X2");
	}
}
