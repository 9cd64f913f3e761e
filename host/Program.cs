// The start: does the engine player's part on a terminal. It registers the scenes and prefabs, loads
// the first scene and reads commands from standard input (tap NAME, wait S, swipe X Y, show); after
// each it prints what happened and the buttons that can be tapped now.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using HedgehogTeam.EasyTouch;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		Engine.EndFrame();
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "tap" && words.Length == 2)
			{
				if (!Engine.Tap(words[1])) Console.WriteLine("  no button '" + words[1] + "' to tap here");
			}
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
				Engine.Run(seconds);
			else if (words[0] == "swipe" && words.Length == 3
				&& float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			{
				EasyTouch.Swipe(x, y);
				Engine.Frame();
			}
			else if (words[0] == "show" && words.Length == 1) Show();
			else Console.WriteLine("  no such command: " + line.Trim() + " (tap NAME, wait S, swipe X Y, show)");
			Report();
		}
	}

	static void Report()
	{
		// Listing the buttons first runs the Start of what has just been made, which may print.
		string buttons = string.Join(" ", Engine.Buttons().Select(button => button.gameObject.name).Distinct());
		foreach (string happened in Engine.Output) Console.WriteLine("  " + happened);
		Engine.Output.Clear();
		Console.WriteLine("  buttons: " + buttons);
	}

	static void Show()
	{
		Console.WriteLine("  scene " + Engine.scene + ": coins " + GameManager.totalCoin + ", gems " + GameManager.totalGem + ", points " + GameManager.totalPoint);
		foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
		{
			List<string> parts = new List<string>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			if (text != null && text.shown != "") parts.Add("text " + text.shown);
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (sprite != null && sprite.spriteName != null) parts.Add("sprite " + sprite.spriteName);
			SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
			if (skeleton != null && skeleton.state?.animation != null) parts.Add("clip " + skeleton.state.animation);
			tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
			if (animator != null) parts.Add("clip " + animator.clip.name);
			PlayerController hero = go.GetComponent<PlayerController>();
			if (hero != null) parts.Add("HP " + hero.HP + ", x " + hero.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture));
			EnemyController enemy = go.GetComponent<EnemyController>();
			if (enemy != null) parts.Add("HP " + enemy.hp + ", x " + enemy.transform.position.x.ToString("0.##", CultureInfo.InvariantCulture));
			if (parts.Count > 0) Console.WriteLine("  " + go.name + ": " + string.Join(", ", parts));
		}
	}
}
