// A stand-in for Unity's engine: the components that the scripts in src/ read and write. They hold
// their values only; nothing is drawn and nothing collides.
namespace UnityEngine
{
	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color;
	}

	public class PolygonCollider2D : Component
	{
		public Vector2[] points;
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	/// <summary>
	/// The host calls onClick when the button is clicked.
	/// </summary>
	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction listeners;
		public void AddListener(UnityAction call) {
			listeners += call;
		}
		public void Invoke() {
			if (listeners != null) {
				listeners();
			}
		}
	}
}
