/*
 * Runs the menu scene: on first launch it seeds every saved array, then restores the sound
 * setting, disables the survival button until beastOption[0] reaches 9, and routes buttons to the
 * shop, intro or survival scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
	public GameObject[] objects;
	bool exitOpen; //exit window opened?
	
	public Button survivalButton;
	int[] beastOption;
	
	Ads adsScript;
	
	void Start ()
	{
		if(!ES2.Exists("beastStat")) //first time
		{
			// Indices 0 to 4 are stat levels starting at 1; 5 to 9 are the skill ids HudManager
			// reads for its five buttons.
			ES2.Save(new int[] {1, 1, 1, 1, 1, 1, 5, 9, 13, 26}, "beastStat");
			ES2.Save(new int[] {0, 0}, "beastGold");
			ES2.Save(new int[] {0, 0, 1}, "beastOption");
			ES2.Save(new int[25], "beastSkill");
			ES2.Save(new int[12], "beastArchi");
		}
		beastOption = ES2.LoadArray<int>("beastOption");
		// beastOption[2] is only ever saved as 0 or 1, so it maps straight to muted or full
		// volume.
		AudioListener.volume = beastOption[2];
		
		SetSoundIcon();
		
		if(beastOption[0] < 9)
		{
			survivalButton.interactable = false;
		}
		
		adsScript = GameObject.Find("Ads").GetComponent<Ads>();
		if(beastOption[0] > 0)
		{
			adsScript.PlusPlayTimes();
		}
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) //exit game
		{
			
			objects[1].SetActive(!exitOpen);
			exitOpen = !exitOpen;
		}
	}
	
	public void LoadShop()
	{
		// The first shop visit with logined false goes through the intro scene and sets the flag,
		// so later visits go straight to the shop.
		if(adsScript.logined){
			Application.LoadLevel("3Shop");
		}
		else
		{
			adsScript.logined = true;
			Application.LoadLevel("2Intro");
		}
	}
	
	public void LoadSurvival()
	{
		adsScript.logined = true;
		// beastOption[1] marks the level being played; HudManager.GameFinished compares it with
		// beastOption[0] to decide whether a win advances progress.
		beastOption[1] = 9;
		ES2.Save(beastOption, "beastOption");
		Application.LoadLevel("Level9");
	}
	
	public void OpenUrl(string s)
	{
		Application.OpenURL(s);
	}
	
	public void ExitGame()
	{
		Application.Quit();		
	}
	
	public void ChangeSound()
	{
		AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;
		
		beastOption[2] = (int)AudioListener.volume;
		ES2.Save(beastOption, "beastOption");
		SetSoundIcon();
	}
	
	void SetSoundIcon()
	{
		objects[0].SetActive(AudioListener.volume == 0);
	}
}
