/*
 * Runs the shop scene, where saved gold (beastGold[0]) and a second balance (beastGold[1]) buy
 * stat levels and skills. Awake loads the saved arrays and builds the tabs. UpgradeStat or
 * UpgradeSkill records the chosen item and opens a confirmation window through
 * SetNotificationTexts. ConfirmNotification then deducts the price, raises the stat or skill and
 * saves. Window 7 polls once a second for installed packages and pays gold for each newly found
 * one. Escape closes the topmost window, or else saves and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
	[Header("ARCHIEVEMENTS")]
	public GameObject[] archiGet;
	public GameObject[] archiDone;
	public string[] archiBundles;
	public string[] archiNames;
	int[] beastArchi;
	
	
	[Header("NOTIFICATION")]
	public Button notiButton;
	public Text[] notificationTexts;
	
	[Header("STATS")]
	public Slider[] statSliders;
	public Text[] statPrices;
	/// <summary>
	/// Base price per stat: a level costs current level × base, so health at level 3 costs 3 × 20 =
	/// $60.
	/// </summary>
	int[] statPriceValues;
	
	public GameObject[] statButtons;
	
	[Header("MISC")]
	public GameObject[] locks;
	public GameObject[] windows;
	public AudioClip[] sounds;
	public Animator[] buttonAnims;
	
	[HideInInspector]
	public int[] beastStat;
	int[] beastSkill;
	int[] beastGold;
	/// <summary>
	/// Set by UpgradeStat or UpgradeSkill and read by ConfirmNotification, so confirming always
	/// applies to the item opened last.
	/// </summary>
	int currentPrice;
	int currentStat;
	
	bool buyWithGold;
	/// <summary>
	/// True for a stat purchase and false for a skill; ConfirmNotification uses it to pick which
	/// array to raise.
	/// </summary>
	bool upgradedStat;
	AudioSource sounder;
	
	
	void Awake()
	{
		beastStat = ES2.LoadArray<int>("beastStat");
		beastSkill = ES2.LoadArray<int>("beastSkill");
		beastGold = ES2.LoadArray<int>("beastGold");
		beastArchi = ES2.LoadArray<int>("beastArchi");
		
		notificationTexts[2].text = "$" + beastGold[0];
		notificationTexts[3].text = beastGold[1].ToString();
		
		sounder = GetComponent<AudioSource>();
		buttonAnims[0].SetBool("Pressed", true);
		statPriceValues = new int[]{ 20, 20, 15, 15, 25};
		SetArchievements();
		
		for(int i = 0; i < 5; i++)
		{
			statSliders[i].value = beastStat[i];
		}
		OpenWindow(0);
		SetStatText();
	}
	
	void Start()
	{
		GameObject.Find("Ads").GetComponent<Ads>().character.SetActive(false);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) //exit game
		{
			if(windows[7].activeInHierarchy)
			{
				// Closing window 7 stops the once-per-second package check and refreshes the stat
				// prices, since rewards there may have changed gold.
				windows[7].SetActive(false);
				SetStatText();
				CancelInvoke("CheckApkInstalled");
			}
			else if(windows[4].activeInHierarchy)
			{
				windows[4].SetActive(false);
			}
			else
			{
				ES2.Save(beastStat, "beastStat");
				Application.LoadLevel("1Main");
			}
		}
	}
	
	public void SetSkillLocks(int start, int end)
	{
		// Lock overlays are only hidden here, for owned skills (value 1); nothing in this method
		// shows a lock again.
		for(int i = start; i < end; i++ )
		{
			if(beastSkill[i] == 1)
			{
				locks[i].SetActive(false);
			}
		}
	}
	
	public void UpgradeSkill(int i)
	{
		currentStat = i;
		upgradedStat = false;
		// Indices 0 to 15 are paid from beastGold[0] and 16 to 24 from beastGold[1]. The flag must
		// be set before SetNotificationTexts, which checks affordability with it.
		buyWithGold = i < 16;
		
		switch(i)
		{
			case 0:
				SetNotificationTexts("Buy 'Katana lv.2'?", 40, true);
				break;
			case 1:
				SetNotificationTexts("Buy 'Katana lv.3'?", 100, true);
				break;
			case 2:
				SetNotificationTexts("Buy 'Katana lv.4'?", 250, true);
				break;
			
			case 3:
				SetNotificationTexts("Buy 'Granade lv.1'?", 40, true);
				break;
			case 4:
				SetNotificationTexts("Buy 'Granade lv.2'?", 100, true);
				break;
			case 5:
				SetNotificationTexts("Buy 'Granade lv.3'?", 250, true);
				break;
			
			case 6:
				SetNotificationTexts("Buy 'Handsome blade lv.1'?", 40, true);
				break;
			case 7:
				SetNotificationTexts("Buy 'Handsome blade lv.2'?", 100, true);
				break;
			case 8:
				SetNotificationTexts("Buy 'Handsome blade lv.3'?", 250, true);
				break;
			
			case 9:
				SetNotificationTexts("Buy 'Bright beam lv.1'?", 40, true);
				break;
			case 10:
				SetNotificationTexts("Buy 'Bright beam lv.2'?", 100, true);
				break;
			case 11:
				SetNotificationTexts("Buy 'Bright beam lv.3'?", 250, true);
				break;
			
			case 12:
				SetNotificationTexts("Buy 'Moon beams'?", 300, true);
				break;
			case 13:
				SetNotificationTexts("Buy 'Hell drill'?", 350, true);
				break;
			case 14:
				SetNotificationTexts("Buy 'Dragonborn'?", 400, true);
				break;
			case 15:
				SetNotificationTexts("Buy 'DoppelGanger'?", 500, true);
				break;
			
			
			case 16: //devil level costs
				SetNotificationTexts("Buy 'Dagger strike'?", 75, false);
				break;
			case 17:
				SetNotificationTexts("Buy 'Flying dagger lv.1'?", 150, false);
				break;
			case 18:
				SetNotificationTexts("Buy 'Flying dagger lv.2'?", 225, false);
				break;
			case 19:
				SetNotificationTexts("Buy 'Nemesis lv.1'?", 100, false);
				break;
			case 20:
				SetNotificationTexts("Buy 'Nemesis lv.2'?", 200, false);
				break;
			case 21:
				SetNotificationTexts("Buy 'Nemesis lv.3'?", 300, false);
				break;
			
			case 22:
				SetNotificationTexts("Buy 'Yellow swords'?", 250, false);
				break;
			case 23:
				SetNotificationTexts("Buy 'Heavens blade'?", 500, false);
				break;
			case 24:
				SetNotificationTexts("Buy 'Cursed twin'?", 500, false);
				break;
		}
	}
	
	public void CloseNotification()
	{
		windows[4].SetActive(false);
		PlaySound(0);
	}
	
	public void ConfirmNotification()
	{
		windows[4].SetActive(false);
		PlaySound(1);
		
		if(buyWithGold)
		{
			beastGold[0] = beastGold[0] - currentPrice;
			notificationTexts[2].text = "$" + beastGold[0];
		}
		else
		{
			beastGold[1] = beastGold[1] - currentPrice;
			notificationTexts[3].text = beastGold[1].ToString() ;
		}
		
		if(upgradedStat)
		{
			// For stats currentStat is 0 to 4 and the slider moves with the level; for skills it
			// indexes beastSkill and locks, 0 to 24.
			beastStat[currentStat]++;
			statSliders[currentStat].value++;
			ES2.Save(beastStat, "beastStat");
			SetStatText();
		}
		else
		{
			beastSkill[currentStat]++;
			locks[currentStat].SetActive(false);
			ES2.Save(beastSkill, "beastSkill");
		}
		
		ES2.Save(beastGold, "beastGold");
	}
	
	void SetNotificationTexts(string desc, int prc, bool g)
	{
		PlaySound(0);
		// g selects which currency panel appears, windows[5] or windows[6].
		windows[5].SetActive(g);
		windows[6].SetActive(!g);
		notificationTexts[0].text = desc;
		currentPrice = prc;
		// The confirm button starts enabled and is disabled when the chosen balance is below the
		// price, for example 30 gold against a price of 40.
		notiButton.interactable = true;
		
		if(buyWithGold)
		{
			if(beastGold[0] < currentPrice)
			{
				notiButton.interactable = false;
			}
		}
		else
		{
			if(beastGold[1] < currentPrice)
			{
				notiButton.interactable = false;
			}
		}
		notificationTexts[1].text= prc.ToString();
		windows[4].SetActive(true);
	}
	
	public void SetStatText()
	{
		for(int i = 0; i < 5; i++)
		{
			// Level 7 is the cap: the price shows MAX and the button hides. Below the cap the
			// button shows only when gold covers level × base.
			if(beastStat[i] == 7)
			{
				statPrices[i].text = "MAX";
				statButtons[i].SetActive(false);
			}
			else
			{
				statPrices[i].text = "$" + beastStat[i] * statPriceValues[i];
				statButtons[i].SetActive(beastGold[0] >= beastStat[i] * statPriceValues[i]);
			}
		}
	}
	
	public void UpgradeStat(int i)
	{
		currentStat = i;
		buyWithGold = true;
		upgradedStat = true;
		
		switch(i)
		{
		case 0:
			SetNotificationTexts("Upgrade Damage", beastStat[0] * statPriceValues[0], true);
			break;
		case 1:
			SetNotificationTexts("Upgrade Health", beastStat[1] * statPriceValues[1], true);
			break;
		case 2:
			SetNotificationTexts("Upgrade Critical Chance", beastStat[2] * statPriceValues[2], true);
			break;
		case 3:
			SetNotificationTexts("Upgrade Dodge Chance", beastStat[3] * statPriceValues[3], true);
			break;
		case 4:
			SetNotificationTexts("Upgrade Bonus Drop Chance", beastStat[4] * statPriceValues[4], true);
			break;
		}
	}
	
	public void OpenWindow(int number)
	{	// check and set skills if first time
		// Opening a window that is already active does nothing, not even the click sound.
		if(!windows[number].activeInHierarchy)
		{
			switch(number) //set sliders for skill windows
			{
			case 0:
				SetStatText();
				break;
			case 1:
				SetSkillLocks(0, 12);
				break;
			case 2:
				SetSkillLocks(12, 16);
				break;
			case 3:
				SetSkillLocks(16, 25);
				break;
			}
			
			PlaySound(0);
			if(number == 7)
			{
				windows[7].SetActive(true); //dont disable skills and others
				// Runs the check at once and then every second until Escape cancels it.
				InvokeRepeating("CheckApkInstalled", 0, 1);
			}
			else
			{
				// Tabs 0 to 3 are exclusive: only the chosen tab and its button animation are
				// switched on, and the other three are switched off.
				for(int i = 0; i < 4; i++)
				{
					windows[i].SetActive(number == i);
				}
				for(int i = 0; i < 4; i++)
				{
					buttonAnims[i].SetBool("Pressed", number == i);
				}
			}
		}
	}
	
	public void LoadLevel(string s)
	{
		PlaySound(0);
		ES2.Save(beastStat, "beastStat");
		Application.LoadLevel(s);
	}
	
	public void PlaySound(int i)
	{
		sounder.PlayOneShot(sounds[i]);
	}
	
	void CheckApkInstalled()
	{
		// Entry 0 is skipped because ClickGet grants it. Each entry found here pays 25 gold once,
		// since its flag becomes 1 and the save happens in SetFreeGold.
		for(int i = 1; i < 12; i++)
		{
			if(beastArchi[i] == 0)
			{
				if(IsAppInstalled(archiBundles[i]))
				{
					beastArchi[i] = 1;
					//add 25 golds
					SetFreeGold(25);
					
					archiGet[i].SetActive(false);
					archiDone[i].SetActive(true);
				}
			}
		}
	}
	
	public bool IsAppInstalled (string bundleID)
	{
	    // Asks Android's PackageManager for a launch intent, which is null when no launchable
	    // package has that id; any Java exception is logged and counts as not installed.
	    AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
	    AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
	 
	    AndroidJavaObject launchIntent = null;
	    try {
	        launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID); //if the app is installed, no errors. Else, doesn't get past next line
	    } 
	    catch (System.Exception e){
	        Debug.Log("exception"+e.Message);
	 
	    }
	    return launchIntent != null;
	}
	
	public void SetArchievements()
	{
		for(int i = 0; i < 12; i++)
		{
			// Turns on one marker per entry: the claim marker for unclaimed entries and the done
			// marker for claimed ones.
			if(beastArchi[i] == 0) archiGet[i].SetActive(true);
			else archiDone[i].SetActive(true);
		}
	}
	
	public void ClickGet(int i)
	{
		// Entry 0 pays 10 gold on click and is marked done; every entry then opens a market search
		// built from its name.
		if(i == 0) //if clicked damager then add another gold if havent
		{
			beastArchi[0]++;
			SetFreeGold(10);
			
			archiGet[0].SetActive(false);
			archiDone[0].SetActive(true);
		}
		
		Application.OpenURL("market://search?q=Elrerex," + archiNames[i]);
	}
	
	void SetFreeGold(int i)
	{
		beastGold[0] = beastGold[0] + i;
		notificationTexts[2].text = "$" + beastGold[0];
		ES2.Save (beastGold, "beastGold");
		// beastArchi is saved together with the gold, so a granted reward stays marked and is not
		// paid again after a restart.
		ES2.Save(beastArchi, "beastArchi");
	}
}
