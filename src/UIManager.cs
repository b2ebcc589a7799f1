/*
 * Handles screen switching, sound and ads. Start sets up the ad service, can wipe all PlayerPrefs,
 * swaps the splash for the main menu after seven seconds, and gathers the camera's child audio
 * sources for the static PlaySound, which Score also calls. Swap tracks the visible screen by tag.
 * The "Ads free" flag set by IAP_OnPurchaseComplete hides the remove-ads button and suppresses
 * interstitials.
 */
using UnityEngine;
using UnityEngine.UI;
  
public class UIManager : MonoBehaviour {
	public GameObject m_sMainMenu;
    public GameObject m_pReset;

    public GameObject m_pExit;
    public GameObject m_pClear;


	public CardController cardController;
	public Image m_InGameImg;
	public Text[] m_txtPayoutScore;
	public GameObject m_Camera;
	/// <summary>
	/// Child j of m_Camera must hold the sound for SoundEnum value j.
	/// </summary>
	public static AudioSource[] soundAudioSouce;
    public Text m_txtCurrentLevel;
	public enum SoundEnum
	{
		CARD_DRAW = 0,
		CLICK,
		LOSE,
		SHUFFLE,
		WIN,
		BET1,
		BET2,
		BET3

	};

    public bool m_bResetPref;

    /// <summary>
    /// Swap finds and hides the object with this tag, so the first screen must be tagged "splash".
    /// </summary>
    string current = "splash";

    public Button mBtnRemoveAds;
	void Start () {
        Prime31.Chartboost.init(
            "ANDROID_APP_ID", //Android ID
            "ANDROID_APP_SIGNATURE", //Android Signature
            "IOS_APP_ID", //IOS ID
            "IOS_APP_SIGNATURE", //IOS Signature

            true
            );
        // Caches the "Startup" location that showInterstitialsAd shows.
        Prime31.Chartboost.cacheInterstitial("Startup");

        if (m_bResetPref)
        {
            PlayerPrefs.DeleteAll();         
        }
		Invoke("disableSplash",7f);

		int iChildCount = m_Camera.transform.childCount;
		soundAudioSouce = new AudioSource[iChildCount];
		for(int j=0;j<iChildCount;++j)
		{
			soundAudioSouce[j] = m_Camera.transform.GetChild(j).GetComponent<AudioSource>();
		}

        DisableAdsButton();
	}

    public void DisableAdsButton()
    {
        if (PlayerPrefs.GetInt("Ads free", 0) == 1)
        {
            mBtnRemoveAds.gameObject.SetActive(false);
        }
    }

    public static void showInterstitialsAd()
    {
        if (PlayerPrefs.GetInt("Ads free", 0) != 1)
        {
            Prime31.Chartboost.showInterstitial("Startup");
        }
    }

	public void updateInGameImage()
    {
		int iUnlocked = PlayerPrefs.GetInt(Score.UNLOCKED_IMAGES,1);
        m_txtCurrentLevel.text = "" + iUnlocked;
        // The label shows the full count while the sprite index is capped, so 30 shows "30" with
        // images/26-and.
        if (iUnlocked > 26)
        {
            iUnlocked = 26;
        }

		m_InGameImg.sprite = Resources.Load<Sprite>("images/"+iUnlocked+"-and");

	}
	public static void PlaySound(SoundEnum eSound)
	{
		// No sound plays until Start has built the array.
		if(soundAudioSouce != null)
			soundAudioSouce[(int)eSound].Play();
	}

	public void onCardTap()
	{
		PlaySound(SoundEnum.CARD_DRAW);
	}
	void disableSplash()
	{
		Swap(m_sMainMenu);
	}

    void Update()
    {

    }

	public void loadPayoutData()
	{
		// Fills the texts in reverse, PayOut 0 into text 8 and PayOut 8 into text 0, from the keys
		// calculateScore increments.
		int iIndex = 8;
		for(int i =0 ; i<= 8 ; ++i)
		{
			m_txtPayoutScore[iIndex].text = "" + PlayerPrefs.GetInt( ((CardController.PayOut)i)+"",0);
			--iIndex;
		}


	}
	public void Swap(GameObject newscren)
	{
		PlaySound(SoundEnum.CLICK);
		// FindGameObjectWithTag finds only active objects, so the old screen must still be active
		// here.
		GameObject old = GameObject.FindGameObjectWithTag(current);
		
		current =newscren.tag;
		
		old.SetActive(false);
		newscren.SetActive(true);

		if(current=="ingame")
		{
			updateInGameImage();
		}
        else if (current == "gallery")
        {
            gameObject.GetComponent<GalleryManager>().updateGallery();
        }


	}

    public void showDialog(GameObject dialog)
    {
        dialog.SetActive(!dialog.activeSelf);
        if (dialog.name == "Lose" || dialog.name == "WinDoubleup" || dialog.name == "LoseDoubleup")
        {
            cardController.setDafaultCards();
            cardController.showCards();
        }

    }
    public void ExitGame()
    {
        PlaySound(SoundEnum.CLICK);
        Application.Quit();

    }

    public void ShowMoreApps()
    {
        Prime31.Chartboost.showMoreApps("None");
    }

  
    public void IAP_OnPurchaseComplete()
    {
        PlayerPrefs.SetInt("Ads free", 1);
    }
}
