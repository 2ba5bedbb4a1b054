/*
 * Turns the hero's chosen skill into a damage range for the battle HUD, and plays the hero's sound
 * clips. It binds to the HudManager on GameHud each time it is enabled. Damage reads heroUsedSkill
 * from that HUD and sends it a damage range, and EndAttack clears the HUD's fighting flag. Control
 * passes back and forth between the two scripts around each attack.
 */
using UnityEngine;

public class Hero : MonoBehaviour
{
	/// <summary>
	/// Looked up in OnEnable rather than Start, so re-enabling this object after a scene load binds
	/// it to that scene's HUD.
	/// </summary>
	HudManager hudder;
	AudioSource sounder;
	public AudioClip[] sounds;	
	
	//SOUNDS
	//0 - play
	//1 - victory
	//2 - coin
	//3 - power
	//4 - winning
	//5 - they dont liek it
	//6 - attack1
	//7 - attack2
	//8 - attack3
	
	void Start ()
	{
		sounder =  GetComponent<AudioSource>();
	}
	
	void OnEnable()
	{
		hudder = GameObject.Find("GameHud").GetComponent<HudManager>();	
	}
	
	public void Damage()
	{
		// heroUsedSkill is the skill id that HudManager.ClickedButton copied from the save. Each
		// case passes a min/max pair that SendDamage rolls between and then multiplies by
		// heroDamage. For example, skill 1 with heroDamage 2.2 deals 28.6 to 55 before any
		// critical. An id outside 1 to 30, including 0, sends no damage.
		switch(hudder.heroUsedSkill) //set skill damages
		{
		case 1:
			hudder.SendDamage(new Vector2(13f,25f));
			break;
		case 2:
			hudder.SendDamage(new Vector2(24f,45f));
			break;
		case 3:
			hudder.SendDamage(new Vector2(34f,64f));
			break;
		case 4:
			hudder.SendDamage(new Vector2(50f,92f));
			break;
		
		case 5:
			hudder.SendDamage(new Vector2(10f,18f));
			break;
		case 6:
			hudder.SendDamage(new Vector2(34f,64f));
			break;
		case 7:
			hudder.SendDamage(new Vector2(25f,47f));
			break;
		case 8:
			hudder.SendDamage(new Vector2(41f,76f));
			break;
		case 9:
			hudder.SendDamage(new Vector2(18f,33f));
			break;
		case 10:
			hudder.SendDamage(new Vector2(34f,64f));
			break;
		case 11:
			hudder.SendDamage(new Vector2(71f,132f));
			break;
		case 12:
			hudder.SendDamage(new Vector2(87f,162f));
			break;
		case 13:
			hudder.SendDamage(new Vector2(20f,37f));
			break;
		case 14:
			hudder.SendDamage(new Vector2(21f,40f));
			break;
		case 15:
			hudder.SendDamage(new Vector2(25f,47f));
			break;
		case 16:
			hudder.SendDamage(new Vector2(98, 182));
			break;
		case 17:
			hudder.SendDamage(new Vector2(34f,63f));
			break;
		case 18:
			hudder.SendDamage(new Vector2(66f,122f));
			break;
		case 19:
			hudder.SendDamage(new Vector2(59f,109f));
			break;
		case 20:
			hudder.SendDamage(new Vector2(132f,245f));
			break;
		case 21:
			hudder.SendDamage(new Vector2(194f,361f));
			break;
		case 22:
			hudder.SendDamage(new Vector2(314f,582f));
			break;
		case 23:
			hudder.SendDamage(new Vector2(55f,86f));
			break;
		case 24:
			hudder.SendDamage(new Vector2(134f,249f));
			break;
		case 25:
			hudder.SendDamage(new Vector2(179f,332f));
			break;
		case 26:
			hudder.SendDamage(new Vector2(34f,71f));
			break;
		case 27:
			hudder.SendDamage(new Vector2(175f,325f));
			break;
		case 28:
			hudder.SendDamage(new Vector2(457f,852f));
			break;
		case 29:
			hudder.SendDamage(new Vector2(164f,305f));
			break;
		case 30:
			hudder.SendDamage(new Vector2(224,352));
			break;
		}
	}
	
	public void EndAttack() //event at the end of the attack
	{
		// Resetting Attack to 0 and clearing fighting is what lets ClickedButton accept the next
		// press; if this never runs, skill input stays locked.
		GetComponent<Animator>().SetInteger("Attack", 0);
		hudder.fighting = false;
	}
	
	public void PlaySound(int i)
	{
		// i indexes sounds as listed above; an index past the array's end throws.
		sounder.PlayOneShot(sounds[i]);
	}
}
