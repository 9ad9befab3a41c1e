/*
 * Lets a keyboard key press the Button on the same object, L by default.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class key_button_trigger : MonoBehaviour
{
	public KeyCode keycode;

	public key_button_trigger()
	{
		keycode = KeyCode.L;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// The click fires only while the button is interactable, so a disabled button ignores the
		// key as well.
		if (Input.GetKeyDown(keycode) && ((Button)this.gameObject.GetComponent(typeof(Button))).interactable)
		{
			((Button)this.gameObject.GetComponent(typeof(Button))).onClick.Invoke();
		}
	}
}
