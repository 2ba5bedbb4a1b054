/*
 * Runs one battle between the hero and an enemy. Start loads the saved stats, gold and options,
 * derives hero damage and health, fills the five skill buttons and starts a coroutine that
 * triggers enemy attacks on a timer. A button press starts the hero's attack animation, whose Hero
 * script calls SendDamage, while TakeDamage applies enemy hits. Health reaching zero on either
 * side runs GameFinished once: it stops the attacks, may advance progress and loads the result
 * scene three seconds later. Gold pickups are saved as they happen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HudManager : MonoBehaviour
{
	//ENEMY
	[Header("ENEMY")]
	public int enemyStartingHealth;
	int enemyCurrentHealth;
	public Vector2 enemyAttack;
	public float enemyPos;
	public float enemyAttackTimer;
	public bool survivalMode;
	
	//HUD
	[Header("HUD")]
	public Slider[] sliders;
	public Text[] texts;
	public GameObject[] objects;
	public Button[] skillButtons;
	public Sprite[] skillSprites;
	public GameObject[] cooldowns;
	
	//MISC
	[Header("MISC")]
	public Animator[] anims;
	public AudioClip[] sounds;
	int[] beastStat;
	int[] beastGold;
	int[] beastOption;
	
	/// <summary>
	/// Set by ClickedButton and cleared by Hero.EndAttack; while true, further skill presses are
	/// ignored.
	/// </summary>
	[HideInInspector]
	public bool fighting;
	[HideInInspector]
	public int heroUsedSkill;
	bool paused;
	bool gameFinished;
	
	int heroStartingHealth;
	int heroCurrentHealth;
	float heroDamage;
	float currentSendDamage;
	float currentTakeDamage;
	
	int collectedMoney;
	
	//sounds
	//0 - sound1, 1 - beastDamaged, 2 - coin,3 - health, 4 - victory, 5 - hero Damaged
	AudioSource sounder;
	DamageManager damager;
	Ads ads;
	
	void Start()
	{
		beastStat = ES2.LoadArray<int>("beastStat");
		beastGold = ES2.LoadArray<int>("beastGold");
		beastOption = ES2.LoadArray<int>("beastOption");
		ads = GameObject.Find("Ads").GetComponent<Ads>();
		
		// Toggling the character off and on re-runs OnEnable on its components, so a script that
		// looks up GameHud there, as Hero does, binds to this scene's HUD.
		ads.character.SetActive(false);ads.character.SetActive(true);
		anims[0] = ads.character.GetComponent<Animator>();
		
		// At stat level 1 the damage multiplier is 1 + 1 × 1.2 = 2.2 and health is 1 × 100 + 200 =
		// 300.
		heroDamage = 1 + beastStat[0] * 1.2f;
		heroStartingHealth = beastStat[1] * 100 + 200;
		heroCurrentHealth = heroStartingHealth;
		enemyCurrentHealth = enemyStartingHealth;
		
		sounder = GetComponent<AudioSource>();
		damager = GetComponent<DamageManager>();
		
		SetHeroStats();
		SetEnemyStats();
		SetTextes(false); SetTextes(true);
		SetSoundIcon();
		// Slots 5 to 9 of beastStat hold skill ids. An id of 0 means an empty slot and disables
		// its button. Any other id picks sprite id − 1 and sets the cooldown speed to 1 / cooldown
		// seconds, so skill 1 runs its cooldown animation at 1/3.5 ≈ 0.29 speed.
		for(int i = 5; i < 10; i++)
		{
			if(beastStat[i] == 0)
			{
				skillButtons[i - 5].interactable = false;
			}
			else //dactivate and activate image
			{
				skillButtons[i - 5].image.sprite = skillSprites[beastStat[i] - 1];
				cooldowns[i - 5].GetComponent<Animator>().speed = 1/SetCooldownTime(beastStat[i]);
			}
		}
		//set the enemy attack
		StartCoroutine("EnemyAttacker");
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) //pause
		{
			// timeScale 0 also freezes the enemy timer, since WaitForSeconds counts scaled time.
			Time.timeScale = paused ? 1 : 0;
			paused = !paused;
			objects[0].SetActive(paused);
			objects[1].SetActive(!paused);
		}
	}
	
	public void ClickedButton(int i) //attack button
	{
		if(gameFinished || fighting) return;
		
		// i is the button index 0 to 4, so the skill id comes from slot i + 5; that one id drives
		// both the attack animation and the damage case Hero.Damage picks.
		heroUsedSkill = beastStat[ i + 5];
		anims[0].SetInteger("Attack", beastStat[ i + 5]);
		cooldowns[i].SetActive(true);
		fighting = true;
	}
	
	float SetCooldownTime(int i)
	{
		// Ids without a case fall back to 10 seconds.
		switch(i) 
		{
		case 1:
			return 3.5f;
		case 2:
			return 9.4f;
		case 3:
			return 10.9f;
		case 4:
			return 20.3f;
		case 5:
			return 8.5f;
		case 6:
			return 14.3f;
		case 7:
			return 18.0f;
		case 8:
			return 18.7f;
		case 9:
			return 4.4f;
		case 10:
			return 14.1f;
		case 11:
			return 12.5f;
		case 12:
			return 24.7f;
		case 13:
			return 9.1f;
		case 14:
			return 33.6f;
		case 15:
			return 45.6f;
		case 16:
			return 36.5f;
		case 17:
			return 8.8f;
		case 18:
			return 17.2f;
		case 19:
			return 30.7f;
		case 20:
			return 29.9f;
		case 21:
			return 27.1f;
		case 22:
			return 27.1f;
		case 23:
			return 8f;
		case 24:
			return 80f;
		case 25:
			return 80f;
		case 26:
			return 50f;
		case 27:
			return 60f;
		case 28:
			return 50f;
		case 29:
			return 40f;
		case 30:
			return 40f;
		default:
			return 10f;
		}
	}
	
	public void SendDamage(Vector2 v)
	{
		if(gameFinished)return;
		
		currentSendDamage = Random.Range(v.x, v.y) * heroDamage;
		int effect = 0;
		// The integer roll runs 0 to 99 against level × 4, so critical chance is 4% at level 1 and
		// 28% at level 7.
		if(Random.Range(0, 100) < beastStat[2] * 4)
		{
			//do critical damage
			effect = 1;
			currentSendDamage *= 1.5f;
		}
		
		if(Random.Range(0, 100) < beastStat[4] * 4) //bonus drop
		{
			// Random.value above 0.6 gives a gem about 40% of the time and gold otherwise.
			if(Random.value > 0.6f)
			{
				//spawn gem
				damager.SendCoinFx(7, new Vector2(2.5f, enemyPos));
			}
			else
			{
				//spawn gold
				damager.SendCoinFx(6, new Vector2(2.5f, enemyPos));
			}
		}
		
		// Damage is truncated to int before it is subtracted, and health is clamped at 0 so the
		// slider and label never go negative.
		enemyCurrentHealth = enemyCurrentHealth - (int)currentSendDamage;
		if(enemyCurrentHealth < 1) //finished
		{
			enemyCurrentHealth = 0;
			GameFinished(true);
		}
		else
		{
			anims[1].SetTrigger("Damaged");
		}
		SetEnemyStats();
		PlaySound(1); //play enemy damaged
		// The floating number shows the same truncated damage at a random spot near enemyPos;
		// effect 1 marks it as a critical.
		damager.SendDamage(new Vector2(Random.Range(1.5f, 3.5f), Random.Range(enemyPos - 1, enemyPos + 1)), effect, (int)currentSendDamage);
	}
	
	void SetEnemyStats()
	{
		sliders[1].value = (float)enemyCurrentHealth/enemyStartingHealth;
		texts[1].text = enemyCurrentHealth + "/" + enemyStartingHealth;
	}
	
	IEnumerator EnemyAttacker() //calls take damage function
	{
		while(true)
		{
			// Waits enemyAttackTimer plus 0 to 1 extra second each round; the loop only ends
			// through StopCoroutine by name, which works because it was started by name.
			yield return new WaitForSeconds(enemyAttackTimer + Random.value);
			//determine attack only if Survival
			if(survivalMode)anims[1].SetInteger("Skill", Random.Range(0, 3));
			anims[1].SetTrigger("Attack"); //set the attack animation
		}
	}
	
	public void TakeDamage()
	{
		//event for animation only
		if(gameFinished)return;
		
		currentTakeDamage = Random.Range(enemyAttack.x, enemyAttack.y);
		int effect = 0;
		// Dodge chance is level × 3 percent. Only when no dodge happens is there a 9% critical, on
		// rolls of 91 to 99, which multiplies damage by 1.5.
		if(Random.Range(0, 100) < beastStat[3] * 3) //dodge
		{
			effect = 2;
		}
		else if(Random.Range(0, 100) > 90) //critical
		{
			effect = 1;
			currentTakeDamage *= 1.5f;
		}
		
		damager.SendDamage(new Vector2(Random.Range(-4.7f, -2.7f), Random.Range(-2.5f, -0.5f)),
			effect, (int)currentTakeDamage);
		// A dodge still shows its marker but leaves health untouched.
		if(effect == 2) return;
		heroCurrentHealth = heroCurrentHealth - (int)currentTakeDamage;
		PlaySound(5); //hero damaged sound6
		if(heroCurrentHealth < 1) //loose
		{
			heroCurrentHealth = 0;
			GameFinished(false);
		}
		SetHeroStats();
	}
	
	void SetHeroStats()
	{
		sliders[0].value = (float)heroCurrentHealth/heroStartingHealth;
		texts[0].text = heroCurrentHealth + "/" + heroStartingHealth;
	}
	
	public void ClickedCollectables(Vector2 v, bool health)
	{
		if(health)
		{
			if(heroCurrentHealth < 1)return;
			PlaySound(3);
			// Integer Random.Range excludes its max, so at 300 health a heal is 15 to 29. A heal
			// that would pass the maximum caps health and shows 0.
			int q = Random.Range(heroStartingHealth/20, heroStartingHealth/10);
			heroCurrentHealth = heroCurrentHealth + q;
			if(heroCurrentHealth > heroStartingHealth)
			{
				heroCurrentHealth = heroStartingHealth;
				q = 0;
			}
			SetHeroStats();
			damager.SendDamage(new Vector2(-4f, -1f), 3, q);
		}
		else
		{
			PlaySound(2);
			damager.SendDamage(v, 4, 1);
			// Each coin is saved at once, so it is kept even if the battle is left early.
			beastGold[0]++;
			collectedMoney++;
			ES2.Save(beastGold, "beastGold");
			SetTextes(false);
		}
	}
	
	void SetTextes(bool artifacts)
	{
		texts[2].text = "$" + beastGold[0];
		if(artifacts)
		{
			texts[3].text = beastGold[1].ToString();
		}
	}
	
	void GameFinished(bool win)
	{
		// Keeps the end sequence to a single run per battle.
		if(gameFinished) return;
		gameFinished = true;
		
		StopCoroutine("EnemyAttacker");
		
		if(win)
		{
			anims[1].SetTrigger("Dead"); //kill enemy
			anims[1].GetComponent<AudioSource>().enabled = false;
			PlaySound(4);
			//check if can unlock the new level
			if(beastOption[1] == beastOption[0])
			{
				beastOption[0]++;
				//go to next stage
				ES2.Save(beastOption, "beastOption");
			}
		}
		else
		{
			anims[0].SetInteger("Attack", 0);
			anims[0].SetTrigger("Dead");
		}
		
		ads.win = win;
		Invoke("NextLevel", 3f); //go back to shop 
	}
	
	void NextLevel()
	{
		Application.LoadLevel("WinLoose");
	}
	
	public void GoShop()
	{
		ChangeLevelThings();
		Application.LoadLevel("3Shop");
	}
	
	public void RestartLevel()
	{
		ChangeLevelThings();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void ChangeLevelThings()
	{
		StopCoroutine("EnemyAttacker");
		
		PlayLevelSound();
	}
	
	void PlayLevelSound()
	{
		PlaySound(0);
		// timeScale carries across scene loads, so leaving from the pause menu without this would
		// start the next scene frozen.
		Time.timeScale = 1; //onemli		
	}
	
	public void OpenUrl()
	{
		Application.OpenURL("market://search?q=pub:Elrerex");
	}
	
	
	void PlaySound(int i)
	{
		sounder.PlayOneShot(sounds[i]);
	}
	
	public void ChangeSound()
	{
		AudioListener.volume = AudioListener.volume == 0 ? 1 : 0;
		
		// The volume is only 0 or 1 here, so the cast stores an exact flag.
		beastOption[2] = (int)AudioListener.volume;
		ES2.Save(beastOption, "beastOption");
		SetSoundIcon();
	}
	
	void SetSoundIcon()
	{
		objects[2].SetActive(AudioListener.volume == 0);
	}
}
