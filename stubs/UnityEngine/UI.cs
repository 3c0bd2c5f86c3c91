// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): Text, Image, Button and its click
// event, with only the called members. Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }

		/// <summary>A copy whose listeners on copied objects point at the copies.</summary>
		internal UnityEvent Copy(Dictionary<object, object> map)
		{
			UnityEvent copy = (UnityEvent)MemberwiseClone();
			copy.listeners = new List<UnityAction>();
			foreach (UnityAction call in listeners)
			{
				object target;
				copy.listeners.Add(call.Target != null && map.TryGetValue(call.Target, out target)
					? (UnityAction)call.Method.CreateDelegate(typeof(UnityAction), target) : call);
			}
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public FontStyle fontStyle;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
		public SpriteState spriteState;
		public Image image { get { return GetComponent<Image>(); } }
	}
}
