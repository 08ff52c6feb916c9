using System;
using UnityEngine;

/// <summary>
/// The start: does the host's part of Unity and no more. It registers the four scenes by build
/// index, loads scene 0 and runs the player on the commands typed on standard input. An optional
/// first argument seeds UnityEngine.Random.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
		Player.Run(Console.In, Console.Out);
	}
}
