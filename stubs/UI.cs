// Stand-in for Unity's UI package (UnityEngine.UI, not available here): the label, image and scroll view the scripts touch.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class ScrollRect : Behaviour
	{
		public void StopMovement() { }
	}
}
