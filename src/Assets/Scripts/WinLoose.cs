/*
 * Runs when a battle result scene starts: it reads the gold and option arrays, asks the Ads object
 * whether the battle was won, and shows the win or loss objects. It adds gold to beastGold[0] and,
 * on a win, beastOption[1] + 1 to beastGold[1], then saves beastGold. GoShop returns to the shop,
 * and GoLevel shifts the selected level, saves beastOption and loads that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinLoose : MonoBehaviour {

	int[] beastGold;
	int[] beastOption;
	AudioSource sound;
	public GameObject[] objects;
	public Text[] texts;

	void Start () 
	{
		beastGold = ES2.LoadArray<int> ("beastGold");
		beastOption = ES2.LoadArray<int> ("beastOption");
		Ads ads = GameObject.Find ("Ads").GetComponent<Ads> (); 
		ads.character.SetActive(false);
		ads.PlusPlayTimes ();
		sound = GetComponent<AudioSource> ();

		// Example: level index 2 gives g = 2.4, so a loss pays 2 and a win (g = 7.2) pays 7, since
		// the int cast truncates.
		float g = (beastOption [1] + 1) * 0.8f;
		if (ads.win) 
		{
			for (int i = 0; i < 4; i++)
				objects [i].SetActive (true);
			if (beastOption [0] > 8)
			{
				if (beastOption [1] < 8)
					objects [7].SetActive (true);
				else
				{
					objects [8].SetActive (true);
					objects [9].SetActive (beastOption[1] == 8);
				}
			}
			else
				objects [7].SetActive (true);
			texts [2].text = "+" + (beastOption[1] + 1);
			beastGold [1] += beastOption[1] + 1;
			g *= 3;
		}
		else
		{
			objects [4].SetActive (true);
			objects [5].SetActive (true);
			objects [6].SetActive (true);
			objects [8].SetActive (true);
		}
		beastGold [0] += (int)g;
		texts [1].text = beastGold[0].ToString();
		texts [0].text = ((int)g).ToString();
		ES2.Save<int> (beastGold, "beastGold");
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.LoadLevel ("3Shop");
		}
	}

	public void MoreGames(string s)
	{
		Application.OpenURL(s);
	}

	public void GoShop()
	{
		sound.Play ();
		Application.LoadLevel ("3Shop");
	}

	public void GoLevel(int i)
	{
		sound.Play ();
		beastOption [1] += i;
		ES2.Save<int> (beastOption, "beastOption");
		Application.LoadLevel ("Level" + beastOption [1]);
	}
}
