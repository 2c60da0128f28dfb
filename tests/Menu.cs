using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's menu scene as a user does: each call returns what the commands printed, then
/// the screen, a line each.
/// </summary>
static class Menu
{
	public const string main = "Menu/MenuController/containerGO/", bar = "Menu/SharedMenusController/containerGO/";

	static Menu()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "menu-tests"));
	}

	/// <summary>
	/// A new run of the program on saved data where today's daily bonus is claimed, then setup.
	/// </summary>
	public static string[] start(Action<DataController> setup = null)
	{
		PlayerPrefs.DeleteAll();
		DataController.instance.nextBonusDate = DateTime.Today.AddDays(1);
		setup?.Invoke(DataController.instance);
		typeof(MenuController).GetField("didAskForReview", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		ShareController.isOpen = false;
		return capture(MenuScene.start);
	}

	public static string[] run(params string[] commands)
	{
		return capture(() => { foreach (var command in commands) Console.Write(MenuScene.run(command)); });
	}

	static string[] capture(Action action)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return (output + MenuScene.run("show")).Split('\n');
	}
}
