/*
 * Loads sprite "images/N-and" into slot N-1 and shows only the slots below the unlocked count,
 * which defaults to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryManager : MonoBehaviour {

	// One slot for each of the 26 images.
	public Image[] m_imgGallery;

	public void updateGallery()
	{
		int unlocked = PlayerPrefs.GetInt(Score.UNLOCKED_IMAGES,1);
		for(int i=0;i<m_imgGallery.Length;++i)
		{
			m_imgGallery[i].sprite = Resources.Load<Sprite>("images/"+(i+1)+"-and");
			m_imgGallery[i].gameObject.SetActive(i < unlocked);
		}
	}
}
