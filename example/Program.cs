using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, lets it boot, then runs one typed command a line and prints the
/// screen after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		SceneBuilder scene = SceneBuilder.build();
		Host.run(0.5f);
		Console.WriteLine(scene.describe());
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(scene.command(line));
		}
		if (Host.quitRequested)
			Console.WriteLine("The game quit.");
	}
}
