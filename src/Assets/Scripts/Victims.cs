/*
 * Shows one of nine bosses chosen by beastOption[1] (0 to 8), read with ES2.LoadArray, and
 * compares that index with beastOption[0] to decide which indicator objects appear. The arrow
 * buttons step the index, and GoGame either saves the choice and loads the matching level scene or
 * returns to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class Victims : MonoBehaviour {

	int[] beastOption;
	public Text[] textes;
	public GameObject[] victims;
	public Button[] arrows;

	void Start () 
	{
		beastOption = ES2.LoadArray<int> ("beastOption");
		// A step of 0 only draws the stored selection.
		SetMiddle (0);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			GoGame (false);
		}
	}

	public void SetMiddle(int i)
	{
		// Caps a stored index above 8 before it is used to index victims.
		if (beastOption [1] > 8)
			beastOption [1] = 8;
		victims [beastOption [1]].SetActive (false);
		beastOption [1] += i;
		// Example: with beastOption[0] = 3 and the index moving from 2 to 3, victims[3] and
		// victims[11] are shown while victims[9] and victims[10] are hidden.
		if (beastOption [0] >= beastOption [1])
		{
			victims [beastOption [1]].SetActive (true);
			victims [10].SetActive (beastOption [0] > beastOption [1]);
		}
		victims [9].SetActive (beastOption [0] < beastOption [1]);
		victims [11].SetActive (beastOption [0] >= beastOption [1]);
		// Disabling the arrows at 0 and 8 keeps steps of plus or minus one inside 0 to 8.
		arrows [0].interactable = beastOption [1] != 0;
		arrows [1].interactable = beastOption [1] != 8;

		switch (beastOption [1])
		{
		case 0:
			SetTextFields ("IRON MANTIS", "350", "21-29");
			break;
		case 1:
			SetTextFields ("CROOK BACK", "700", "38-52");
			break;
		case 2:
			SetTextFields ("CHIMERA", "2500", "43-57");
			break;
		case 3:
			SetTextFields ("MOLOCH", "5500", "51-69");
			break;
		case 4:
			SetTextFields ("SATELLITE", "12000", "55-75");
			break;
		case 5:
			SetTextFields ("OPHIDIAN", "15000", "64-86");
			break;
		case 6:
			SetTextFields ("BLOOD GUARD", "20000", "72-98");
			break;
		case 7:
			SetTextFields ("COLOSSUS", "35000", "94-126");
			break;
		case 8:
			SetTextFields ("AZHTRON", "50000", "108-193");
			break;
		}
	}

	void SetTextFields(string name, string health, string attack)
	{
		textes [0].text = name;
		textes [1].text = health;
		textes [2].text = attack;
	}


	public void GoGame(bool game)
	{
		if (game)
		{
			// Only this path saves beastOption, so leaving with Escape discards the selection;
			// index 4 loads the scene "Level4".
			ES2.Save<int> (beastOption, "beastOption");
			Application.LoadLevel ("Level" + beastOption [1]);
		}
		else
			Application.LoadLevel ("3Shop");
	}
}
