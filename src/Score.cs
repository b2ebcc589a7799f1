/*
 * Runs the video-poker bet, winnings and credits, and keeps running statistics in PlayerPrefs
 * under enum-name keys. Start loads credits, the won total and the last win. increaseBet cycles
 * the bet between 5 and 50. calculateScore applies a hand's payout, updates streaks, counts and
 * statistics, and shows the win or lose panel. It ends with Save, which writes won and credits
 * back and refreshes the labels. statistics_Load fills the statistics labels from the same keys
 * that statistics_Clear and resetStatisticsScore zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs keys for the current run of wins and of losses; each outcome zeroes the other
	/// counter.
	/// </summary>
	public static string WINSTREAK_COUNT = "WINSTREAK_COUNT";
	public static string LOSESTREAK_COUNT = "LOSESTREAK_COUNT";
    public static string UNLOCKED_IMAGES = "UNLOCKED_IMAGES";
    public static string LASTWIN_AMNT = "LASTWIN_AMNT";

	public int m_iBet;
	public int m_iWon;
    public int m_iLastWon;
	public int m_iCredits;
	public Text m_txtBet;
	public Text m_txtWon;
	public Text m_txtCredits;
	public Text m_ptxtMsg;
	public GameObject m_pWin;
	public GameObject m_pLose;
    /// <summary>
    /// Losses since the last interstitial; it is not saved, so it restarts at zero with each Start.
    /// </summary>
    private int m_iAdsDisplayedCount;
    public Text[] m_txtStatisticScore;
	void Start () 
	{
        m_iAdsDisplayedCount = 0;
		m_iBet = 5;
        // The last win is read from LASTWIN_AMNT, which calculateScore writes. New players
        // start with 100 credits.
        m_iLastWon = PlayerPrefs.GetInt(LASTWIN_AMNT, 0);
		m_iCredits = PlayerPrefs.GetInt("credits",100);
        m_txtBet.text = "Bet: $" + m_iBet;
        m_txtWon.text = "Won: $" + m_iWon;
        m_txtCredits.text = "Credits: $" + m_iCredits;
        // The won total that Save keeps is read back after the labels are set, so that the next
        // win is measured against it and the Won label still starts at $0.
        m_iWon = PlayerPrefs.GetInt("won", 0);
	}

	/// <summary>
	/// Each member's name, via ToString, is the PlayerPrefs key for that statistic, and the values
	/// 0 to 7 index m_txtStatisticScore; MAX only gives the count of eight.
	/// </summary>
	public enum STATISTIC_NUM
	{
		HANDS_PLAYED=0,
		WINING_HANDS,
		WIN_PER,
		LONGEST_WIN_STREAK,
		LONGEST_LOSING_STREAK,
		TOTAL_WINNINGS,
		TOTAL_WAGERED,
		PROFIT,
		MAX

	};
	/// <summary>
	/// Persists won and credits, which Start reads back, and redraws the labels; the Won label
	/// shows the last hand's win, not the running total.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("won",m_iWon);
		PlayerPrefs.SetInt("credits",m_iCredits);
        m_txtBet.text = "Bet: $" + m_iBet;
        m_txtWon.text = "Won: $" + m_iLastWon;
        m_txtCredits.text = "Credits: $" + m_iCredits;
	}


    void Update()
    {
    }

	/// <summary>
	/// A value of 0 adds 5, 1 adds 15 and 2 jumps to 50; any other value changes nothing and plays
	/// no sound. Passing 50 wraps to 5, so 40 plus 15 gives 55, then 5.
	/// </summary>
	public void increaseBet(int value) 
	{
		switch (value)
		{
		case 0:
			m_iBet+=5;
			UIManager.PlaySound(UIManager.SoundEnum.BET1);
			break;
		case 1:
			m_iBet+=15;
			UIManager.PlaySound(UIManager.SoundEnum.BET2);
			break;
		case 2:
			m_iBet=50;
			UIManager.PlaySound(UIManager.SoundEnum.BET3);
			break;
		};

		if(m_iBet > 50)
		{
			m_iBet = 5;
		}

        m_txtBet.text = "Bet: $" + m_iBet;
	}

	public void calculateScore(CardController.PayOut payout)
	{
		string winMsg = string.Empty;

		// Log statistics.
		PlayerPrefs.SetInt(STATISTIC_NUM.TOTAL_WAGERED+"",PlayerPrefs.GetInt(STATISTIC_NUM.TOTAL_WAGERED+"",0)+ m_iBet);

		// Sets m_iLastWon to bet times the multiplier and adds the same to m_iWon; a loss
		// subtracts the bet. With a bet of 5, a full house adds 250.
		switch (payout)
		{
		case CardController.PayOut.royalFlush:
            m_iLastWon = m_iBet * 500;
			m_iWon +=m_iBet *500;
			winMsg= "Royal flush!"+" x500";
			break;
		case CardController.PayOut.straightFlush:
			winMsg= "Straight flush!"+" x200";
		    m_iLastWon = m_iBet * 200;
            m_iWon +=m_iBet *200;
			break;
		case CardController.PayOut.fourOfKind:
            m_iLastWon = m_iBet * 100;
			m_iWon +=m_iBet *100;
			winMsg= "Four of a kind!"+" x100";
			break;
		case CardController.PayOut.fullHouse:
            m_iWon +=m_iBet *50;
            m_iLastWon = m_iBet * 50;
			winMsg= "Full house!"+" x50";
			break;
		case CardController.PayOut.flush:
			m_iWon +=m_iBet *20;
            m_iLastWon = m_iBet * 20;
			winMsg= "Flush!"+" x20";
			break;
		case CardController.PayOut.straight:
            m_iLastWon = m_iBet * 10;
			m_iWon +=m_iBet *10;
			winMsg= "Straight!"  +" x10";
			break;
		case CardController.PayOut.threeOfKind:
            m_iLastWon = m_iBet * 5;
			m_iWon +=m_iBet *5;
			winMsg= "Three of a kind!"+" x5";
			break;
		case CardController.PayOut.twoPair:
            m_iLastWon = m_iBet * 3;
			m_iWon +=m_iBet *3;
			winMsg= "Two pair!"+" x3";
			break;
		case CardController.PayOut.twoSimilar:
			m_iWon +=m_iBet *2;
            m_iLastWon = m_iBet * 2;
			winMsg= "Jack or above pair!"+" x2";
			break;
		case CardController.PayOut.Lost:
			m_iWon -= m_iBet;
            m_iLastWon = 0;
			winMsg= "You lost...";
			break;
		}
		
		// Counts this outcome under its PayOut name; UIManager.loadPayoutData shows these counts.
		PlayerPrefs.SetInt(string.Empty+payout,PlayerPrefs.GetInt(string.Empty+payout,0) + 1);
		if(payout ==  CardController.PayOut.Lost)
		{
			m_pLose.SetActive(true);
			PlayerPrefs.SetInt(WINSTREAK_COUNT,0);
			PlayerPrefs.SetInt(LOSESTREAK_COUNT,PlayerPrefs.GetInt(LOSESTREAK_COUNT,0)+1);
			
			if(PlayerPrefs.GetInt(LOSESTREAK_COUNT) > PlayerPrefs.GetInt(STATISTIC_NUM.LONGEST_LOSING_STREAK + "",0))
			{
				PlayerPrefs.SetInt(STATISTIC_NUM.LONGEST_LOSING_STREAK + "",PlayerPrefs.GetInt(LOSESTREAK_COUNT));
			}

			UIManager.PlaySound(UIManager.SoundEnum.LOSE);
			m_iCredits-=m_iBet;
            
                // Interstitial display
                m_iAdsDisplayedCount++;
                // Every third loss since Start shows an interstitial, which UIManager skips once
                // ads are bought.
                if (m_iAdsDisplayedCount >= 3)
                {
                    m_iAdsDisplayedCount = 0;
                    UIManager.showInterstitialsAd();
                }
		}
		else
		{
			// PlayerPrefs "won" still holds the total from before this hand because Save has not
			// run yet, so m_iWon minus it is this hand's win, 250 in the full-house example. Save
			// must stay the last step, or this difference would be 0.
			PlayerPrefs.SetInt(STATISTIC_NUM.TOTAL_WINNINGS + "",PlayerPrefs.GetInt(STATISTIC_NUM.TOTAL_WINNINGS + "",0) + (m_iWon - PlayerPrefs.GetInt("won",0)));
			PlayerPrefs.SetInt(STATISTIC_NUM.WINING_HANDS + "",PlayerPrefs.GetInt(STATISTIC_NUM.WINING_HANDS + "",0) + 1);
            PlayerPrefs.SetInt(LASTWIN_AMNT, (m_iWon - PlayerPrefs.GetInt("won", 0)));
			PlayerPrefs.SetInt(LOSESTREAK_COUNT,0);
			PlayerPrefs.SetInt(WINSTREAK_COUNT,PlayerPrefs.GetInt(WINSTREAK_COUNT,0)+1);

			if(PlayerPrefs.GetInt(WINSTREAK_COUNT) > PlayerPrefs.GetInt(STATISTIC_NUM.LONGEST_WIN_STREAK + "",0))
			{
				PlayerPrefs.SetInt(STATISTIC_NUM.LONGEST_WIN_STREAK + "",PlayerPrefs.GetInt(WINSTREAK_COUNT));
			}

			UIManager.PlaySound(UIManager.SoundEnum.WIN);
			m_ptxtMsg.text = winMsg + "\n"+(m_iWon - PlayerPrefs.GetInt("won",0)) + "$ Winning hand!!!";
			m_pWin.SetActive(true);
		}

		CardController.m_Obj.showCards();

		// Total profit
		if(payout ==  CardController.PayOut.Lost)
		{
			PlayerPrefs.SetInt(STATISTIC_NUM.PROFIT+"",PlayerPrefs.GetInt(STATISTIC_NUM.PROFIT + "",0) - m_iBet);
		}
		else
		{
			// Profit adds the win less the stake, so 250 minus 5 adds 245 in the example.
			PlayerPrefs.SetInt(STATISTIC_NUM.PROFIT+"",PlayerPrefs.GetInt(STATISTIC_NUM.PROFIT + "",0) + (Mathf.Abs(m_iWon - PlayerPrefs.GetInt("won",0)) - m_iBet));
		}

		PlayerPrefs.SetInt(STATISTIC_NUM.HANDS_PLAYED+"",PlayerPrefs.GetInt(STATISTIC_NUM.HANDS_PLAYED+"",0)+1);
		// HANDS_PLAYED was just incremented, so the divisor is at least 1; integer division
		// truncates, so 3 wins in 7 hands gives 300 / 7 = 42.
		int iwin = PlayerPrefs.GetInt(STATISTIC_NUM.WINING_HANDS+"") * 100;
		int iPlayed = PlayerPrefs.GetInt(STATISTIC_NUM.HANDS_PLAYED+"",1);
		int iPer = iwin / iPlayed;
		PlayerPrefs.SetInt(STATISTIC_NUM.WIN_PER+"",iPer);

		Save();
	}

	/// <summary>
	/// m_txtStatisticScore needs at least eight entries in enum order; WIN_PER gets a percent
	/// suffix and the money totals a dollar prefix.
	/// </summary>
	public void statistics_Load()
	{
		for(int i=0;i < (int)STATISTIC_NUM.MAX;++i)
		{
			m_txtStatisticScore[i].text = string.Empty + PlayerPrefs.GetInt(((STATISTIC_NUM)i)+"",0);
			if(i==(int)STATISTIC_NUM.WIN_PER)
				m_txtStatisticScore[i].text = m_txtStatisticScore[i].text + "%";
			else if ( i==(int)STATISTIC_NUM.PROFIT || i== (int)STATISTIC_NUM.TOTAL_WAGERED || i == (int)STATISTIC_NUM.TOTAL_WINNINGS)
			{
				m_txtStatisticScore[i].text = "$"+m_txtStatisticScore[i].text;
			}
		}
	}
	
	/// <summary>
	/// Zeroes all eight statistics and both streak counters but keeps the per-payout counts, won
	/// and credits.
	/// </summary>
	public void statistics_Clear(GameObject obj)
	{
		for(int i=0;i < (int)STATISTIC_NUM.MAX;++i)
		{
			PlayerPrefs.SetInt(((STATISTIC_NUM)i)+"",0);
		}
		
		PlayerPrefs.SetInt(WINSTREAK_COUNT,0);
		PlayerPrefs.SetInt(LOSESTREAK_COUNT,0);

		obj.SetActive(false);
		statistics_Load();

	}
	
	/// <summary>
	/// Resets only the streaks and money statistics, keeping hand counts and win percentage, then
	/// restores 100 credits and a zero won total and saves them.
	/// </summary>
	public void resetStatisticsScore(GameObject obj)
	{
		PlayerPrefs.SetInt(WINSTREAK_COUNT,0);
		PlayerPrefs.SetInt(LOSESTREAK_COUNT,0);		
		PlayerPrefs.SetInt(STATISTIC_NUM.TOTAL_WAGERED+"",0);
		PlayerPrefs.SetInt(STATISTIC_NUM.TOTAL_WINNINGS+"",0);
		PlayerPrefs.SetInt(STATISTIC_NUM.PROFIT+"",0);

		m_iWon = 0;
		m_iCredits = 100;
		Save();

		obj.SetActive(false);
        statistics_Load();
    }
}
