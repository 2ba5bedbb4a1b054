/*
 * Lets the player equip skills by dragging icons into five slots whose contents live in
 * shopScript.beastStat[5..9], where 0 marks an empty slot and a value n means the skill whose icon
 * is allDrags[n-1]. Start places already equipped icons on their slots. DragStart frees the icon's
 * slot and fills the stats text, and Dragging moves the icon with the pointer. Drop either snaps
 * the icon to the nearest free slot through FindClosest, which also records it in beastStat, or
 * sends it back to where it came from, leaving it unequipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSkills : MonoBehaviour {

	public Shop shopScript;
	/// <summary>
	/// Slot positions, where skillImages[i] corresponds to beastStat[i+5].
	/// </summary>
	public RectTransform[] skillImages;
	public Transform activeSkills;
	public Text specsText;
	/// <summary>
	/// Indexed by skill number minus one.
	/// </summary>
	public RectTransform[] allDrags;

	void Start () 
	{
		for (int i = 5; i < 10; i++)
		{
			if (shopScript.beastStat [i] != 0)
			{
				// Skill number n maps to allDrags[n-1], so a stored 3 moves allDrags[2] onto the
				// slot's position.
				allDrags [shopScript.beastStat [i] - 1].anchoredPosition = skillImages [i - 5].anchoredPosition;
				allDrags [shopScript.beastStat [i] - 1].SetParent (activeSkills);
			}
		}
	}

	public void DragStart(RectTransform t)
	{
		int i = t.GetComponent<DragObject> ().skillNumber;
		SetSkillSpecs (i);
		// Freeing the slot here means the skill stays unequipped unless Drop finds it a new free
		// slot.
		CheckSkillEmpty (i);
		t.SetParent (activeSkills);
		// The last sibling is drawn above the other children of activeSkills, so the dragged icon
		// is not hidden behind them.
		t.SetAsLastSibling ();
		// While windows[0] is open, the stats text is still filled in but not shown.
		if (shopScript.windows[0].activeInHierarchy)
			return;
		specsText.gameObject.SetActive (true);
	}

	public void Dragging(Transform t)
	{
		t.position = Input.mousePosition;
	}

	public void Drop(RectTransform t)
	{
		specsText.gameObject.SetActive (false);
		// The drop zone is y below -175 with x strictly between -330 and 330 in anchored units; a
		// drop anywhere else, or with no free slot, falls through to the return path below.
		if (t.anchoredPosition.y < -175)
		{
			if (t.anchoredPosition.x > -330)
			{
				if (t.anchoredPosition.x < 330)
				{
					RectTransform rec = FindClosest (t);
					if (rec!=null)
					{
						t.anchoredPosition = rec.anchoredPosition;
						return;
					}
				}
			}
		}
		// Restores the parent and position stored on the DragObject; the slot was already cleared
		// in DragStart, so the skill ends up unequipped.
		DragObject dg = t.GetComponent<DragObject> ();
		t.SetParent (dg.firstParent);
		t.anchoredPosition = dg.firstPosition;
	}

	RectTransform FindClosest(RectTransform t)
	{
		// k = 10 is an out-of-range marker meaning no free slot was found; starting dis at 1000
		// also skips any slot 1000 or more units away.
		int k = 10;
		float dis = 1000;
		for (int i = 0; i < 5; i++)
		{
			if (shopScript.beastStat[i+5] == 0)
			{
				// Example: if free slots 1 and 3 are 140 and 60 units away, k ends as 3.
				float f = Vector2.Distance (t.anchoredPosition, skillImages [i].anchoredPosition);
				if (f < dis)
				{
					dis = f;
					k = i;
				}
			}
		}
		if (k == 10)
			return null;
		int j = t.GetComponent<DragObject> ().skillNumber;
		// Clears any slot still holding this skill, which DragStart normally did already, so the
		// skill is not left in a second slot.
		CheckSkillEmpty (j);
		// Example: k = 3 writes the skill number into beastStat[8].
		shopScript.beastStat [k+5] = j;
		return skillImages [k];
	}

	void CheckSkillEmpty(int number)
	{
		// Stops at the first match, so only one slot is cleared; when nothing matches, beastStat
		// is left unchanged.
		for (int i = 5; i < 10; i++)
		{
			if (shopScript.beastStat [i] == number)
			{
				shopScript.beastStat [i] = 0;
				return;
			}
		}
	}

	void SetSkillSpecs(int i)
	{
		// Skill numbers 1 to 30 each set a rich-text name, damage range and cooldown; any other
		// number leaves the previous text in place.
		switch (i)
		{
		case 1:
			specsText.text = 
				"<color=#93FE3A>'Katana lv.1'</color>" +
				"  damage <color=#FE2143>26-49</color>  cooldown <color=#93FE3A>3.5sec</color>";
			break;
		case 2:
			specsText.text = 
				"<color=#93FE3A>'Katana lv.2'</color>" +
				"  damage <color=#FE2143>48-89</color>  cooldown <color=#93FE3A>9.4sec</color>";
			break;
		case 3:
			specsText.text = 
				"<color=#93FE3A>'Katana lv.3'</color>" +
				"  damage <color=#FE2143>104-193</color>  cooldown <color=#93FE3A>10.9sec</color>";
			break;
		case 4:
			specsText.text = 
				"<color=#93FE3A>'Katana lv.4'</color>" +
				"  damage <color=#FE2143>249-463</color>  cooldown <color=#93FE3A>20.3sec</color>";
			break;
		case 5:
			specsText.text = 
				"<color=#93FE3A>'Bruce Lee'</color>" +
				"  damage <color=#FE2143>20-36</color>  cooldown <color=#93FE3A>8.5sec</color>";
			break;
		case 6:
			specsText.text = 
				"<color=#93FE3A>'Grenades lv.1'</color>" +
				"  damage <color=#FE2143>34-64</color>  cooldown <color=#93FE3A>14.3sec</color>";
			break;
		case 7:
			specsText.text = 
				"<color=#93FE3A>'Grenades lv.2'</color>" +
				"  damage <color=#FE2143>77-143</color>  cooldown <color=#93FE3A>18sec</color>";
			break;
		case 8:
			specsText.text = 
				"<color=#93FE3A>'Grenades lv.3'</color>" +
				"  damage <color=#FE2143>163-303</color>  cooldown <color=#93FE3A>18.7sec</color>";
			break;
		case 9:
			specsText.text = 
				"<color=#93FE3A>'Kickass lightning'</color>" +
				"  damage <color=#FE2143>18-33</color>  cooldown <color=#93FE3A>4.4sec</color>";
			break;
		case 10:
			specsText.text = 
				"<color=#93FE3A>'Handsome blade lv.1'</color>" +
				"  damage <color=#FE2143>34-64</color>  cooldown <color=#93FE3A>14.1sec</color>";
			break;
		case 11:
			specsText.text = 
				"<color=#93FE3A>'Handsome blade lv.2'</color>" +
				"  damage <color=#FE2143>71-132</color>  cooldown <color=#93FE3A>12.5sec</color>";
			break;
		case 12:
			specsText.text = 
				"<color=#93FE3A>'Handsome blade lv.3'</color>" +
				"  damage <color=#FE2143>175-325</color>  cooldown <color=#93FE3A>24.7sec</color>";
			break;
		case 13:
			specsText.text = 
				"<color=#93FE3A>'Fist of light'</color>" +
				"  damage <color=#FE2143>20-37</color>  cooldown <color=#93FE3A>9.1sec</color>";
			break;
		case 14:
			specsText.text = 
				"<color=#93FE3A>'Bright beam lv.1'</color>" +
				"  damage <color=#FE2143>64-120</color>  cooldown <color=#93FE3A>33.6sec</color>";
			break;
		case 15:
			specsText.text = 
				"<color=#93FE3A>'Bright beam lv.2'</color>" +
				"  damage <color=#FE2143>151-281</color>  cooldown <color=#93FE3A>45.6sec</color>";
			break;
		case 16:
			specsText.text = 
				"<color=#93FE3A>'Bright beam lv.3'</color>" +
				"  damage <color=#FE2143>295-547</color>  cooldown <color=#93FE3A>36.5sec</color>";
			break;
		case 17:
			specsText.text = 
				"<color=#93FE3A>'Dagger strike lv.1'</color>" +
				"  damage <color=#FE2143>34-63</color>  cooldown <color=#93FE3A>8.8sec</color>";
			break;
		case 18:
			specsText.text = 
				"<color=#93FE3A>'Flying dagger lv.1'</color>" +
					"  damage <color=#FE2143>66-122</color>  cooldown <color=#93FE3A>17.2sec</color>";
			break;
		case 19:
			specsText.text = 
				"<color=#93FE3A>'Flying dagger lv.2'</color>" +
				"  damage <color=#FE2143>118-218</color>  cooldown <color=#93FE3A>30.7sec</color>";
			break;
		case 20:
			specsText.text = 
				"<color=#93FE3A>'Nemesis lv.1'</color>" +
				"  damage <color=#FE2143>132-245</color>  cooldown <color=#93FE3A>29.9sec</color>";
			break;
		case 21:
			specsText.text = 
				"<color=#93FE3A>'Nemesis lv.2'</color>" +
				"  damage <color=#FE2143>194-361</color>  cooldown <color=#93FE3A>27.1sec</color>";
			break;
		case 22:
			specsText.text = 
				"<color=#93FE3A>'Nemesis lv.3'</color>" +
				"  damage <color=#FE2143>314-582</color>  cooldown <color=#93FE3A>27.1sec</color>";
			break;
		case 23:
			specsText.text = 
				"<color=#93FE3A>'Yellow swords'</color>" +
				"  damage <color=#FE2143>111-172</color>  cooldown <color=#93FE3A>8sec</color>";
			break;
		case 24:
			specsText.text = 
				"<color=#93FE3A>'Heavens blade'</color>" +
				"  damage <color=#FE2143>537-997</color>  cooldown <color=#93FE3A>80sec</color>";
			break;
		case 25:
			specsText.text = 
				"<color=#93FE3A>'Cursed twin'</color>" +
				"  damage <color=#FE2143>537-997</color>  cooldown <color=#93FE3A>80sec</color>";
			break;
		case 26:
			specsText.text = 
				"<color=#93FE3A>'Mystery bounce'</color>" +
				"  damage <color=#FE2143>68-143</color>  cooldown <color=#93FE3A>50sec</color>";
			break;
		case 27:
			specsText.text = 
				"<color=#93FE3A>'Moon beams'</color>" +
				"  damage <color=#FE2143>525-975</color>  cooldown <color=#93FE3A>60sec</color>";
			break;
		case 28:
			specsText.text = 
				"<color=#93FE3A>'Dragonborn'</color>" +
				"  damage <color=#FE2143>457-852</color>  cooldown <color=#93FE3A>50sec</color>";
			break;
		case 29:
			specsText.text = 
				"<color=#93FE3A>'Hell Drill'</color>" +
				"  damage <color=#FE2143>492-917</color>  cooldown <color=#93FE3A>40sec</color>";
			break;
		case 30:
			specsText.text = 
				"<color=#93FE3A>'Doppelganger'</color>" +
				"  damage <color=#FE2143>897-1410</color>  cooldown <color=#93FE3A>40sec</color>";
			break;
		}
	}
}
