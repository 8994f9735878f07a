using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with the example's own commands, as a player types them.
static class Play
{
	public static void Scene(string scene, string commands = "")
	{
		Assert.True(Scenes.Build(scene));
		Engine.Frame();
		Do(commands);
	}

	// Every command must reach what it names.
	public static void Do(string commands)
	{
		foreach (var command in commands.Split('\n', StringSplitOptions.RemoveEmptyEntries)) Assert.Null(Commands.Run(command));
	}

	public static void Script(string scene)
	{
		Scene(scene, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "play", scene + ".txt")));
	}

	public static int Count(string line) { return Engine.log.Count(l => l == line); }
	public static GameObject Obj(string name) { return Engine.Find(name); }
	public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
}
