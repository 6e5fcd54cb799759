/*
 * Shows slides one at a time, advancing on each screen click and hiding itself after the last one;
 * with three slides, the third click hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class KostylHarvestTutorial : MonoBehaviour
{
	public Text tutorialText;

	public string[] slides;

	private int currentIndex = 0;

	private void Awake()
	{
		tutorialText.text = slides[currentIndex];
	}

	public void OnScreenClick()
	{
		if (++currentIndex >= slides.Length)
		{
			gameObject.SetActive(false);
			return;
		}
		
		tutorialText.text = slides[currentIndex];
	}
}
