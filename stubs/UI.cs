// Stand-in for the Unity engine's UI and event system: the members that the game's scripts call.

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Image image => GetComponent<Image> ();
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem {
		public static EventSystem current = new EventSystem ();
		/// <summary>Set while a UI element covers the pointer.</summary>
		public bool pointerOverUI;
		public bool IsPointerOverGameObject (int pointerId) => pointerOverUI;
	}
}
