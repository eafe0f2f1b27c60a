/*
 * Shows the chav's seven stats as bars while the panel is open. The ShowStats button toggles the
 * panel and any other button event closes it. Each frame, every bar is resized and tinted from
 * ChavController's stat values, which are treated as fractions from zero to one.
 */
using UnityEngine;

public class StatsPanelController : MonoBehaviour {

	public ChavController chavController;

	public UISlicedSprite bar_Health;
	public UISlicedSprite bar_Food;
	public UISlicedSprite bar_Drink;
	public UISlicedSprite bar_Nicotene;
	public UISlicedSprite bar_Anger;
	public UISlicedSprite bar_Drunk;
	public UISlicedSprite bar_Boredom;

	private bool showPanel;
	
	void Start () {
		UIButtonController.UIButtonEventHandler += buttonEvent;
	}

	void OnDestroy () {
		UIButtonController.UIButtonEventHandler -= buttonEvent;
	}
	
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3( 0,showPanel ? 0 : 1000 ,0),Time.deltaTime * 10);

		// Width grows linearly up to 246 units at a stat of 1, so a stat of 0.5 gives 123. Height
		// stays at 24.
		bar_Health.transform.localScale = new Vector3( 246 * chavController.stat_Health , 24 , 1 );
		bar_Food.transform.localScale = new Vector3( 246 * chavController.stat_Hunger, 24 , 1 );
		bar_Drink.transform.localScale = new Vector3( 246 * chavController.stat_Thirst , 24 , 1 );
		bar_Nicotene.transform.localScale = new Vector3( 246 * chavController.stat_Smoke , 24 , 1 );
		bar_Anger.transform.localScale = new Vector3( 246 * chavController.stat_Anger , 24 , 1 );
		bar_Drunk.transform.localScale = new Vector3( 246 * chavController.stat_Drunk , 24 , 1 );
		bar_Boredom.transform.localScale = new Vector3( 246 * chavController.stat_Bored , 24 , 1 );
		
		// Color.Lerp clamps its factor, so stats outside 0 to 1 show as pure red or pure green.
		bar_Health.color = Color.Lerp( Color.red , Color.green, chavController.stat_Health );
		bar_Food.color = Color.Lerp ( Color.red , Color.green, chavController.stat_Hunger );
		bar_Drink.color = Color.Lerp ( Color.red , Color.green, chavController.stat_Thirst );
		bar_Nicotene.color = Color.Lerp ( Color.red , Color.green, chavController.stat_Smoke );
		// Anger, drunkenness and boredom are inverted, so these bars turn red when high, while the
		// other four turn red when low.
		bar_Anger.color = Color.Lerp ( Color.red , Color.green, 1.0f - chavController.stat_Anger );
		bar_Drunk.color = Color.Lerp ( Color.red , Color.green, 1.0f - chavController.stat_Drunk );
		bar_Boredom.color = Color.Lerp ( Color.red , Color.green, 1.0f - chavController.stat_Bored );


	}
	
	
	/// <summary>
	/// This uses the same toggle-or-close rule as the rewards panel, so opening one panel with its
	/// button closes the other.
	/// </summary>
	public void buttonEvent (UIButtonController.enUIButtonAction buttonAction) {
		if (buttonAction == UIButtonController.enUIButtonAction.ShowStats) {
			showPanel = !showPanel;
		} else {
			showPanel = false;
		}
	}
}
