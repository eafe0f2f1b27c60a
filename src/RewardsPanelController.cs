/*
 * Toggles the rewards panel on the ShowRewards button and closes it on any other button event,
 * easing it between y 35 and 1000 each frame.
 */
using UnityEngine;

public class RewardsPanelController : MonoBehaviour {

	private bool showPanel;

	void Start () {
		UIButtonController.UIButtonEventHandler += buttonEvent;
	}

	void OnDestroy () {
		UIButtonController.UIButtonEventHandler -= buttonEvent;
	}
	
	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(0,showPanel ? 35 : 1000,0),Time.deltaTime * 10);
	}
	
	
	public void buttonEvent (UIButtonController.enUIButtonAction buttonAction) {
		if (buttonAction == UIButtonController.enUIButtonAction.ShowRewards) {
			showPanel = !showPanel;
		} else {
			showPanel = false;
		}
	}
}
