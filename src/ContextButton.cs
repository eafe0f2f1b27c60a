/*
 * Fades a context button out after Activate, and on click it fires a static event with its action
 * only while still visible. Activate sets alpha to 0.25 and Update drains 0.25 per second, so it
 * stays clickable for about one second.
 */
using UnityEngine;

public class ContextButton : MonoBehaviour {

	public delegate void ContextButtonEvent (enContextAction buttonAction);
	public static event ContextButtonEvent ContextButtonEventHandler;

	public enum enContextAction {
		Lightning,
		Punch
	}
	public enContextAction contextAction;

	public UIButton button;
	public UISprite background;
	
	private float _visible;

	void Update () {
		if (_visible > 0) {
			_visible -= Time.deltaTime * 0.25f;
		}

		Color c = new Color (1, 1, 1, _visible);
		background.color = c;
		button.hover = c;
		button.pressed = c;
	}

	public void Activate () {
		_visible = 0.25f;
	}

	void OnClick() {
		if (_visible <= 0) return;
		if (ContextButtonEventHandler != null) {
			ContextButtonEventHandler (contextAction);
		}
	}
}
