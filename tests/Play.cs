using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, as GameManager's is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scenes that host/ builds as a player taps. Each test starts from a new engine,
/// GameManager's starting values with the tutorial done, and a saved-game file of its own.
/// </summary>
public abstract class Play : IDisposable
{
	/// <summary>GameManager's starting values, taken before any test changes them.</summary>
	static readonly Dictionary<FieldInfo, object> start =
		typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(field => field, field => Copy(field.GetValue(null)));
	protected readonly string save = Path.Combine(Path.GetTempPath(), "brawler-" + Guid.NewGuid().ToString("N") + ".txt");

	protected Play()
	{
		Scenes.Register();
		Restart();
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", save);
		Application.platform = RuntimePlatform.Android;
		GameManager.Tutorial = 5;
	}

	public void Dispose() => File.Delete(save);

	/// <summary>The app closed: no object, no pending work, GameManager back at its starting values.</summary>
	protected static void Restart()
	{
		Engine.Reset();
		foreach (KeyValuePair<FieldInfo, object> field in start) field.Key.SetValue(null, Copy(field.Value));
	}

	static object Copy(object value) => value is Array array ? array.Clone() : value is List<GameObject> list ? new List<GameObject>(list) : value;

	/// <summary>Starts the game at its first scene, then loads the scene asked for.</summary>
	protected static void Open(string scene)
	{
		SceneManager.LoadScene("Menu");
		Engine.EndFrame();
		SceneManager.LoadScene(scene);
		Engine.EndFrame();
		Wait(0.1f);
	}

	protected static void Tap(string name)
	{
		Assert.True(Engine.Tap(name), "no button " + name + " to tap");
		NoErrors();
	}

	protected static void Wait(float seconds)
	{
		Engine.Run(seconds);
		NoErrors();
	}

	static void NoErrors() => Assert.DoesNotContain(Engine.Output, line => line.StartsWith("error"));

	protected static bool Can(string name) => Engine.Buttons().Any(button => button.gameObject.name == name);

	protected static bool Printed(string start) => Engine.Output.Any(line => line.StartsWith(start));

	protected static GameObject Named(string name) => Engine.Objects.LastOrDefault(go => go.name == name && go.activeInHierarchy);

	protected static string Text(string name) => Named(name).GetComponent<tk2dTextMesh>().shown;

	/// <summary>The newest active component of that type.</summary>
	protected static T Find<T>() where T : Component =>
		Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).LastOrDefault(found => found != null);
}
