// Stand-in for Unity's UI (not Unity itself): the values a screen shows, no rendering.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		/// <summary>
		/// Unity's Slider clamps value to its range; this field takes any number.
		/// </summary>
		public float value;
	}

	// its graphic is the Image beside it
	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
}
