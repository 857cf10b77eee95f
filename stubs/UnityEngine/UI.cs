// Stand-in for the Unity engine (not Unity): the UI text and image components and UnityEvent.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call) { calls += call; }
		public void RemoveAllListeners() { calls = null; }
		public void Invoke() { if (calls != null) calls(); }
	}
}
