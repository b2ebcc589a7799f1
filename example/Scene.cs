/*
 * Builds every object the four scripts reference, keeps each in m_Objects under its name, puts
 * UIManager, GalleryManager, Score and CardController on one "Game" object and wires their public
 * fields to those objects. The host must build the Scene before Engine.start, which finds these
 * scripts in the engine's scene list and sends them Awake and Start. press then turns a text
 * command into a call on one of the scripts, or into a step of the clock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's scene, built in code as the Unity scene holds it, with every script's inspector fields set.
public class Scene
{
	public Dictionary<string, GameObject> m_Objects = new Dictionary<string, GameObject>();
	public UIManager m_UIManager;
	public GalleryManager m_GalleryManager;
	public Score m_Score;
	public CardController m_CardController;

	public Scene()
	{
		// Clears the old objects, pending invokes and clock; without it a second Scene, as the
		// tests build, would leave the old scripts for Engine.start to wake again.
		Engine.newScene();
		add("Splash", "splash");
		// Screens start hidden and are tagged with their lowercased name, e.g. "Payout" as
		// "payout".
		foreach (string screen in new[] { "MainMenu", "InGame", "Gallery", "Payout", "Statistics" })
			add(screen, screen.ToLower(), false);
		foreach (string dialog in new[] { "Win", "Lose", "WinDoubleup", "LoseDoubleup", "Reset", "Exit", "Clear" })
			add(dialog, "Untagged", false);
		GameObject camera = add("Camera");
		foreach (UIManager.SoundEnum sound in Enum.GetValues(typeof(UIManager.SoundEnum)))
			add(sound.ToString()).AddComponent<AudioSource>().transform.SetParent(camera.transform);

		// The four scripts share this object, so Engine.start wakes them in the order they are
		// added here.
		GameObject game = add("Game");
		m_UIManager = game.AddComponent<UIManager>();
		m_GalleryManager = game.AddComponent<GalleryManager>();
		m_Score = game.AddComponent<Score>();
		m_CardController = game.AddComponent<CardController>();

		m_UIManager.m_sMainMenu = m_Objects["MainMenu"];
		m_UIManager.m_pReset = m_Objects["Reset"];
		m_UIManager.m_pExit = m_Objects["Exit"];
		m_UIManager.m_pClear = m_Objects["Clear"];
		m_UIManager.cardController = m_CardController;
		m_UIManager.m_InGameImg = add("InGameImage").AddComponent<Image>();
		// The table lists the best hand last: each label is named after the hand whose count it shows.
		m_UIManager.m_txtPayoutScore = Enumerable.Range(0, 9).Select(i => text(((CardController.PayOut)(8 - i)).ToString())).ToArray();
		m_UIManager.m_Camera = camera;
		m_UIManager.m_txtCurrentLevel = text("Level");
		m_UIManager.mBtnRemoveAds = add("RemoveAds").AddComponent<Button>();
		m_GalleryManager.m_imgGallery = images("Slot", 26);
		m_Score.m_txtBet = text("Bet");
		m_Score.m_txtWon = text("Won");
		m_Score.m_txtCredits = text("Credits");
		m_Score.m_ptxtMsg = text("Message");
		m_Score.m_pWin = m_Objects["Win"];
		m_Score.m_pLose = m_Objects["Lose"];
		m_Score.m_txtStatisticScore = Enumerable.Range(0, (int)Score.STATISTIC_NUM.MAX).Select(i => text(((Score.STATISTIC_NUM)i).ToString())).ToArray();
		m_CardController.m_imgCards = images("Card", 5);
	}

	/// <summary>
	/// A repeated name replaces the dictionary entry, but the earlier object stays in the engine's
	/// scene list.
	/// </summary>
	GameObject add(string name, string tag = "Untagged", bool active = true)
	{
		return m_Objects[name] = new GameObject(name, tag, active);
	}

	Text text(string name)
	{
		return add(name).AddComponent<Text>();
	}

	Image[] images(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => add(name + i).AddComponent<Image>()).ToArray();
	}

	// A player's press, as a button's OnClick names it: "Component.method [argument]"; or "wait SECONDS".
	public void press(string line)
	{
		// A command that needs an argument but has none fails on words[1] and is reported below.
		string[] words = line.Split(' ');
		string[] target = words[0].Split('.');
		try
		{
			// The invariant culture makes "0.5" parse under any locale; Engine.wait then runs
			// whatever falls due.
			if (words[0] == "wait")
				Engine.wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			// There is no store here: its stand-in answers that nothing was paid, so the purchase never completes.
			else if (target.Last() == "IAP_OnPurchaseComplete")
				Console.WriteLine("Store: nothing was paid");
			else
			{
				// An unknown type name makes First throw, which is reported below.
				MonoBehaviour script = new MonoBehaviour[] { m_UIManager, m_GalleryManager, m_Score, m_CardController }.First(s => s.GetType().Name == target[0]);
				MethodInfo method = script.GetType().GetMethod(target[1]) ?? throw new MissingMethodException(words[0]);
				// Every parameter reads words[1]: a GameObject takes the object of that name, an
				// enum parses the member name, anything else an int, so "Score.calculateScore
				// Lost" passes PayOut.Lost.
				method.Invoke(script, method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? m_Objects[words[1]]
					: p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, words[1]) : (object)int.Parse(words[1])).ToArray());
			}
		}
		catch (Exception e)
		{
			// Reflection wraps the script's own exception in a TargetInvocationException, so its
			// inner message is shown and the host goes on to the next line.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
	}
}
