// Stand-in for Unity's UI (UnityEngine.UI): Text, Slider and Button, with the one persistent
// click call (target, method, optional argument) that a scene wires into a button.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public MonoBehaviour target;
		public string method;
		public object argument;

		/// <summary>A click: calls the wired method unless the button is inactive or not interactable.</summary>
		public void Click()
		{
			if (interactable && gameObject.activeInHierarchy)
				Engine.Call(target, method, argument);
		}
	}
}
