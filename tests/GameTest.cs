using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from a clean engine (no objects, empty PlayerPrefs) with the game's statics as
/// a fresh start finds them, and drives the scenes as the start joins them.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly Dictionary<FieldInfo, object> fresh = typeof(Game).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => f.GetValue(null));

	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest() => Fresh();

	/// <summary>A clean engine, empty PlayerPrefs and the game's statics as a fresh start finds them.</summary>
	protected void Fresh()
	{
		foreach (var kv in fresh) kv.Key.SetValue(null, kv.Value);
		Engine.Reset();
		Scenes.Register();
		Console.SetOut(Log);
	}

	public void Dispose() => Console.SetOut(console);

	protected static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	protected static void Wait(float seconds) => Engine.Run(seconds);

	protected static void Tap(float x, float y) => Player.Drag(x, y, x, y);

	protected static void Tap(GameObject go) => Tap(go.transform.position.x + 320f, go.transform.position.y + 480f);

	protected static void Key(string key)
	{
		Input.PressKey(key);
		Engine.Frame();
	}

	protected static UILabel Label(string name) => GameObject.Find(name).GetComponent<UILabel>();

	protected static UISprite Sprite(string name) => GameObject.Find(name).GetComponent<UISprite>();

	/// <summary>From the menu to the categories, as a player gets there.</summary>
	protected static void OpenCategories()
	{
		Load(0);
		Load(1);
	}

	/// <summary>From the menu into category n's game, the tutorial done when asked.</summary>
	protected static void StartGame(int category = 1, bool skipTutorial = true)
	{
		if (skipTutorial) PlayerPrefs.SetInt("Tutorial", 1);
		OpenCategories();
		Tap(GameObject.Find("Cat" + category));
		Engine.Frame();
		Wait(1.5f);
	}

	protected static Tile TileAt(int row, int column) => Game.Field[row, column].GetComponent<Tile>();

	/// <summary>Sets the board: a string a row from the top, a character a tile: 0-9, then A for 10 and on.</summary>
	protected static void Arrange(params string[] rows)
	{
		for (int i = 0; i < rows.Length; i++)
			for (int j = 0; j < rows[i].Length; j++)
			{
				Tile t = TileAt(i, j);
				t.TileIndex = rows[i][j] <= '9' ? rows[i][j] - '0' : rows[i][j] - 'A' + 10;
				t.UpdateTile();
			}
	}

	/// <summary>Drags the tile at (row, column) by one cell: dx, dy in cells, y up.</summary>
	protected static void Swipe(int row, int column, int dx, int dy)
	{
		Vector3 p = Game.Field[row, column].transform.position;
		Player.Drag(p.x + 320f, p.y + 480f, p.x + 320f + 40f * dx, p.y + 480f + 40f * dy);
	}
}
