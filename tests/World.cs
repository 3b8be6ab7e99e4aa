using System;
using System.IO;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the host does, on a fresh engine, and presses buttons the host's way.
/// What the game logs is kept in Output.
/// </summary>
static class World
{
	public static StringWriter Output;

	/// <summary>A new engine with nothing paid and statics as a new process has them; the saved data is cleared unless kept.</summary>
	public static void Reset(bool keepSavedData = false)
	{
		EngineLoop.Reset();
		GoogleIAB.Reset();
		GlobalVariables.i_CurrentTrainSelected = 0;
		TrainSelectionHandler.Instance = null;
		GSConfig.objCollectList = new int[18];
		if (!keepSavedData)
			PlayerPrefs.DeleteAll();
		Console.SetOut(Output = new StringWriter());
	}

	/// <summary>Loads the menu and runs its intro.</summary>
	public static void Start()
	{
		Scenes.Start();
		EngineLoop.Run(10);
	}

	public static void Press(string button)
	{
		Scenes.Press(button);
		EngineLoop.Run(10);
	}

	/// <summary>Runs the clock frame by frame until the condition holds, 10 seconds at most.</summary>
	public static void RunUntil(Func<bool> condition)
	{
		for (int i = 0; i < 200 && !condition(); i++)
			EngineLoop.Run(EngineLoop.FrameTime);
	}

	public static void StartOnTrainPage()
	{
		Start();
		Press("Play");
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Screen { get { return Scenes.Describe(); } }
}
