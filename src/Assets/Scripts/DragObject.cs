using UnityEngine;

public class DragObject : MonoBehaviour
{
	public int skillNumber; //1 to 30
	
	[HideInInspector]
	public Transform firstParent;
	[HideInInspector]
	public Vector2 firstPosition;
	
	void Awake() //before the shop moves the active skills
	{
		firstParent = transform.parent;
		// Throws if this object has no RectTransform, since GetComponent then gives null.
		firstPosition = GetComponent<RectTransform>().anchoredPosition;
	}
}
