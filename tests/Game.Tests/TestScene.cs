// The tests' way into the game: the start program's boot scene on a fresh save folder, taps, texts and errors.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestScene
{
	public static string NewSaveFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	}

	// Boots the game as its first scene does and lets it reach the title screen.
	public static string Boot(string save = null)
	{
		save = save ?? NewSaveFolder();
		Program.Boot(save);
		StandIn.Seconds(2);
		return save;
	}

	public static GameStatus Status { get { return Singleton<GameManager>.Instance.GetGameStatus(); } }

	public static void Tap(string name, int frames = 0)
	{
		Assert.True(Program.Tap(name, frames), "no button " + name);
	}

	public static GameObject Find(string name)
	{
		return StandIn.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	public static string[] Errors
	{
		get { return StandIn.Log.Where(l => l.StartsWith("Error") || l.StartsWith("Exception")).ToArray(); }
	}
}
