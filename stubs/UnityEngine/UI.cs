// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEngine.Events, written from the game's callers:
// Text, Image and InputField hold their values; Button.onClick is a UnityEvent that a test or a user's click
// invokes (onClick.Invoke()). Nothing is drawn. It holds no game knowledge.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class InputField : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		// Kept beside the button, not in a field: an instantiated copy gets its own event without the
		// listeners added at run time, as in Unity.
		static ConditionalWeakTable<Button, ButtonClickedEvent> events = new ConditionalWeakTable<Button, ButtonClickedEvent>();
		public ButtonClickedEvent onClick {
			get { return events.GetValue(this, b => new ButtonClickedEvent()); }
			set { events.AddOrUpdate(this, value); }
		}
	}
}
