/*
 * Shows a random one of the first three sprites at start.
 */
using UnityEngine;

public class SetBackground : MonoBehaviour
{
	public Sprite[] sprites;
	
	void Start ()
	{
		GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0,3)];
	}
}
