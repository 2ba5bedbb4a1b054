using UnityEngine;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour
{
	public Text[] labels; //floating numbers, used in turn
	public GameObject[] collectables; //0 - gold coin, 1 - health gem
	HudManager hudder;
	int nextLabel;
	
	void Awake()
	{
		hudder = GetComponent<HudManager>();
	}
	
	//effects: 0 - hit, 1 - critical, 2 - dodge, 3 - health, 4 - coin
	public void SendDamage(Vector2 v, int effect, int amount)
	{
		Text label = labels[nextLabel];
		nextLabel = (nextLabel + 1) % labels.Length;
		switch(effect)
		{
		case 0:
			label.text = "-" + amount;
			break;
		case 1:
			label.text = "CRITICAL -" + amount;
			break;
		case 2:
			label.text = "DODGE";
			break;
		case 3:
			label.text = "+" + amount;
			break;
		case 4:
			label.text = "+$" + amount;
			break;
		}
		label.transform.position = v;
		label.gameObject.SetActive(true);
	}
	
	public void SendCoinFx(int i, Vector2 v) //6 - gold coin, 7 - health gem
	{
		collectables[i - 6].transform.position = v;
		collectables[i - 6].SetActive(true);
	}
	
	public void ClickedCollectable(int i) //tap on the coin or the gem
	{
		collectables[i].SetActive(false);
		hudder.ClickedCollectables(collectables[i].transform.position, i == 1);
	}
}
