/*
 * Tests the scripts through the scene, without the console host. xUnit builds a new instance for
 * each test: the constructor erases saved prefs, sends the console into m_Out, then builds and
 * starts a scene. Checks read the printed log, which output() returns and clears, and the Text and
 * Image components found by object name. Calling start() again rebuilds the scene on the same
 * prefs, as a restart of the game would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	StringWriter m_Out = new StringWriter();
	Scene m_Scene;

	public GameTests()
	{
		// Must come before the scene starts, because the scripts read the stored values at startup
		// (see the credits check below).
		PlayerPrefs.DeleteAll();
		// Set before start so the startup lines, such as the Chartboost init, are captured.
		Console.SetOut(m_Out);
		start();
	}

	void start()
	{
		m_Scene = new Scene();
		Engine.start();
	}

	string output()
	{
		string printed = m_Out.ToString();
		// Clearing means each call returns only what was printed since the last one; a call whose
		// result is ignored just drops earlier lines.
		m_Out.GetStringBuilder().Clear();
		return printed;
	}

	GameObject obj(string name)
	{
		return m_Scene.m_Objects[name];
	}

	string text(string name)
	{
		return obj(name).GetComponent<Text>().text;
	}

	/// <summary>
	/// Scores hands directly, with no dealing.
	/// </summary>
	void play(params CardController.PayOut[] hands)
	{
		foreach (CardController.PayOut hand in hands)
			m_Scene.m_Score.calculateScore(hand);
	}

	[Fact]
	public void startSetsUpAdsAndScoreThenSplashGivesWayToMenu()
	{
		Assert.StartsWith("Chartboost: init\nChartboost: cacheInterstitial Startup\n", output());
		Assert.Equal(new[] { "Bet: $5", "Won: $0", "Credits: $100" }, new[] { text("Bet"), text("Won"), text("Credits") });
		// The splash is still up after 6 seconds on the clock and gone after 7.
		Engine.wait(6);
		Assert.True(obj("Splash").activeSelf);
		Engine.wait(1);
		Assert.False(obj("Splash").activeSelf);
		Assert.True(obj("MainMenu").activeSelf);

		PlayerPrefs.SetInt("credits", 70);
		start();
		Assert.Equal("Credits: $70", text("Credits"));
		// The flag is set between building the scene and starting it, so it is in place before
		// Awake and Start run; the default of -1 then shows that the stored credits are gone.
		m_Scene = new Scene();
		m_Scene.m_UIManager.m_bResetPref = true;
		Engine.start();
		Assert.Equal(-1, PlayerPrefs.GetInt("credits", -1));
	}

	[Fact]
	public void swapHidesOldScreenAndFillsInGameAndGallery()
	{
		PlayerPrefs.SetInt(Score.UNLOCKED_IMAGES, 3);
		Engine.wait(7);
		output();
		m_Scene.m_UIManager.Swap(obj("InGame"));
		// The click sound comes first, then the old screen hides and the new one shows, and only
		// then do the level and its image change.
		Assert.Equal("sound: CLICK\nMainMenu hidden\nInGame shown\nLevel text: 3\nInGameImage image: images/3-and\n", output());
		m_Scene.m_UIManager.Swap(obj("Gallery"));
		Assert.False(obj("InGame").activeSelf);
		// With 3 unlocked, slots 0 to 2 show, and Slot2 holds "images/3-and", since slot N-1 gets
		// image N.
		Assert.True(obj("Slot2").activeSelf);
		Assert.False(obj("Slot3").activeSelf);
		Assert.Equal("images/3-and", obj("Slot2").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void levelAbove26KeepsImage26()
	{
		PlayerPrefs.SetInt(Score.UNLOCKED_IMAGES, 30);
		m_Scene.m_UIManager.updateInGameImage();
		Assert.Equal("30", text("Level"));
		// Level 30 still shows, but the image stops at 26.
		Assert.Equal("images/26-and", obj("InGameImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void increaseBetRaisesTheBetWithItsSoundAndStartsAgainPast50()
	{
		output();
		m_Scene.m_Score.increaseBet(0);
		m_Scene.m_Score.increaseBet(1);
		m_Scene.m_Score.increaseBet(2);
		m_Scene.m_Score.increaseBet(0);
		// The argument picks the sound, 0 giving BET1; the bet steps 5, 10, 25, 50 and goes back
		// to 5.
		Assert.Equal("sound: BET1\nBet text: Bet: $10\nsound: BET2\nBet text: Bet: $25\nsound: BET3\nBet text: Bet: $50\n"
			+ "sound: BET1\nBet text: Bet: $5\n", output());
	}

	[Fact]
	public void calculateScoreWinsAndLosesAHand()
	{
		output();
		play(CardController.PayOut.fullHouse);
		string won = output();
		// A full house pays 50 times the $5 bet: 250.
		Assert.Contains("sound: WIN\nMessage text: Full house! x50 250$ Winning hand!!!\nWin shown\n", won);
		Assert.Contains("Card4 image: cards/", won);
		Assert.Equal("Won: $250", text("Won"));
		Assert.Equal(250, PlayerPrefs.GetInt("TOTAL_WINNINGS"));
		Assert.Equal(1, PlayerPrefs.GetInt("fullHouse"));

		play(CardController.PayOut.Lost);
		// A loss costs the $5 bet: 100 becomes 95, and HANDS_PLAYED counts both hands.
		Assert.StartsWith("Lose shown\nsound: LOSE\n", output());
		Assert.Equal("Credits: $95", text("Credits"));
		Assert.Equal(2, PlayerPrefs.GetInt("HANDS_PLAYED"));
	}

	[Fact]
	public void showDialogTogglesAndResultDialogsDealAFreshHand()
	{
		output();
		m_Scene.m_UIManager.showDialog(obj("Reset"));
		m_Scene.m_UIManager.showDialog(obj("Reset"));
		Assert.Equal("Reset shown\nReset hidden\n", output());
		foreach (string dialog in new[] { "Lose", "WinDoubleup", "LoseDoubleup" })
		{
			m_Scene.m_UIManager.showDialog(obj(dialog));
			Assert.Contains(dialog + " shown\nCard0 image: cards/", output());
			string[] cards = Enumerable.Range(0, 5).Select(i => obj("Card" + i).GetComponent<Image>().sprite.name).ToArray();
			// Five distinct sprite names mean the new hand has no repeated card.
			Assert.Equal(5, cards.Distinct().Count());
		}
	}

	[Fact]
	public void loadPayoutDataShowsEachHandsCount()
	{
		for (int i = 0; i <= 8; ++i)
			PlayerPrefs.SetInt(((CardController.PayOut)i).ToString(), 10 + i);
		m_Scene.m_UIManager.loadPayoutData();
		for (int i = 0; i <= 8; ++i)
			Assert.Equal("" + (10 + i), text(((CardController.PayOut)i).ToString()));
	}

	string[] statistics()
	{
		m_Scene.m_Score.statistics_Load();
		return m_Scene.m_Score.m_txtStatisticScore.Select(t => t.text).ToArray();
	}

	[Fact]
	public void statisticsLoadResetAndClear()
	{
		play(CardController.PayOut.twoPair, CardController.PayOut.Lost);
		Assert.Equal(new[] { "2", "1", "50%", "1", "1", "$15", "$10", "$5" }, statistics());

		start();
		play(CardController.PayOut.twoPair);
		// The counts survive the restart: 3 hands with 2 won give 66%, since 2/3 rounds down.
		Assert.Equal(new[] { "3", "2", "66%", "1", "1", "$30", "$15", "$15" }, statistics());
		obj("Reset").SetActive(true);
		m_Scene.m_Score.resetStatisticsScore(obj("Reset"));
		Assert.False(obj("Reset").activeSelf);
		Assert.Equal(new[] { "Won: $15", "Credits: $100" }, new[] { text("Won"), text("Credits") });
		// The reset keeps the hand counts, sets the three dollar figures to $0 and puts the
		// credits back to $100.
		Assert.Equal(new[] { "3", "2", "66%", "1", "1", "$0", "$0", "$0" }, statistics());

		obj("Clear").SetActive(true);
		m_Scene.m_Score.statistics_Clear(obj("Clear"));
		Assert.False(obj("Clear").activeSelf);
		Assert.Equal(new[] { "0", "0", "0%", "0", "0", "$0", "$0", "$0" }, statistics());
	}

	[Fact]
	public void winPercentRoundsDownAndStreaksKeepTheLongest()
	{
		play(CardController.PayOut.flush, CardController.PayOut.flush, CardController.PayOut.Lost, CardController.PayOut.flush,
			CardController.PayOut.Lost, CardController.PayOut.Lost, CardController.PayOut.Lost);
		// 3 wins in 7 hands gives 42%, not 43; the longest runs are 2 wins and 3 losses.
		Assert.Equal(new[] { "7", "3", "42%", "2", "3" }, statistics().Take(5));
	}

	[Fact]
	public void everyThirdLostHandRequestsAnInterstitialUntilAdsArePaidOff()
	{
		play(CardController.PayOut.Lost, CardController.PayOut.Lost);
		Assert.DoesNotContain("showInterstitial", output());
		play(CardController.PayOut.Lost);
		Assert.Contains("Chartboost: showInterstitial Startup", output());
		play(CardController.PayOut.Lost, CardController.PayOut.Lost, CardController.PayOut.flush);
		Assert.DoesNotContain("showInterstitial", output());
		play(CardController.PayOut.Lost);
		// Losses are counted, not runs of them: the win between the fifth and sixth loss does not
		// restart the count, so the sixth loss shows an ad.
		Assert.Contains("showInterstitial", output());

		m_Scene.m_UIManager.ShowMoreApps();
		Assert.Equal("Chartboost: showMoreApps None\n", output());
		Assert.True(obj("RemoveAds").activeSelf);
		m_Scene.m_UIManager.IAP_OnPurchaseComplete();
		play(CardController.PayOut.Lost, CardController.PayOut.Lost, CardController.PayOut.Lost);
		Assert.DoesNotContain("showInterstitial", output());
		start();
		// The purchase is kept in prefs, so after a restart the remove-ads button is hidden.
		Assert.False(obj("RemoveAds").activeSelf);
	}

	[Fact]
	public void cardTapSoundsAndExitQuits()
	{
		output();
		m_Scene.m_UIManager.onCardTap();
		m_Scene.m_UIManager.ExitGame();
		Assert.Equal("sound: CARD_DRAW\nsound: CLICK\nquit\n", output());
	}

	[Fact]
	public void pressesReachTheScriptsButTheStoreTakesNoPayment()
	{
		m_Scene.press("wait 7");
		m_Scene.press("Score.calculateScore Lost");
		m_Scene.press("UIManager.showDialog Lose");
		// The host's store answers that nothing was paid, so "Ads free" stays 0, while "Lose"
		// resolves to the dialog object and the second showDialog hides it again.
		m_Scene.press("UIManager.IAP_OnPurchaseComplete");
		Assert.True(obj("MainMenu").activeSelf);
		Assert.False(obj("Lose").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Lost"));
		Assert.Equal(0, PlayerPrefs.GetInt("Ads free"));
	}
}
