/*
 * Keeps the hand as five card numbers from 0 to 51, deals them at Awake or on request, and shows
 * card N as sprite "cards/N".
 */
using UnityEngine;
using UnityEngine.UI;

public class CardController : MonoBehaviour {

	public enum PayOut
	{
		royalFlush = 0,
		straightFlush,
		fourOfKind,
		fullHouse,
		flush,
		straight,
		threeOfKind,
		twoPair,
		twoSimilar,
		Lost

	};

	public static CardController m_Obj;
	public Image[] m_imgCards;
	int[] m_iCards = new int[5];

	void Awake ()
	{
		m_Obj = this;
		// The opening hand.
		setDafaultCards();
	}

	public void setDafaultCards()
	{
		// Five different cards from a full deck of 52.
		for(int i=0;i<5;++i)
		{
			// IndexOf gives the first match, so an index below i means the card is already in the
			// hand.
			do
			{
				m_iCards[i] = Random.Range(0,52);
			} while(System.Array.IndexOf(m_iCards,m_iCards[i]) < i);
		}
	}

	public void showCards()
	{
		for(int i=0;i<5;++i)
		{
			m_imgCards[i].sprite = Resources.Load<Sprite>("cards/"+m_iCards[i]);
		}
	}
}
