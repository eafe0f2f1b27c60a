/*
 * Fades the startup background to transparent black after two seconds and the logo to transparent
 * after five, timed from the first Update.
 */
using UnityEngine;

public class StartUpController : MonoBehaviour {

	public UISprite sprite_BG;
	public UISprite sprite_LOGO;

	void Start () {
	
	}
	
	private float _timer;

	void Update () {

		_timer += Time.deltaTime;

		if (_timer > 2.0f) sprite_BG.color = Color.Lerp(sprite_BG.color,new Color(0,0,0,0),Time.deltaTime);
		if (_timer > 5.0f) sprite_LOGO.color = Color.Lerp(sprite_LOGO.color,new Color(1,1,1,0),Time.deltaTime);

	}
}
