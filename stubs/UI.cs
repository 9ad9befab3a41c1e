// Stand-in for the engine's UI (UnityEngine.UI: Text, Image, Button) and event system
// (UnityEngine.EventSystems): values the scripts read and write; the host sets what the pointer is over.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		float fill = 1;

		// Kept within 0 and 1.
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) => listeners.Add(call);

			public void Invoke()
			{
				foreach (Action call in listeners.ToArray())
					call();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }

		// Set by the host: whether the pointer is over a UI object.
		public bool pointerOverGameObject;

		public GameObject currentSelectedGameObject { get; private set; }

		public EventSystem() { current = this; }

		public bool IsPointerOverGameObject() => pointerOverGameObject;

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
	}

	public class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
