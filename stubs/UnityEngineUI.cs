// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): plain
// components with the members that src/ calls; the host selects the tapped UI element.
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public GameObject currentSelectedGameObject;

		/// <summary>The scene's EventSystem.</summary>
		public static EventSystem current {
			get { return Host.Active.Select (o => o.GetComponent<EventSystem> ()).FirstOrDefault (e => e != null); }
		}
	}
}
