/*
 * Broadcasts each click as a static event carrying the button's configured action, which the panel
 * and action bar controllers listen for. Consumable buttons also show remaining stock counts from
 * PlayerData. The counts refresh at start and whenever ChavController raises evDirtyUI.
 */
using UnityEngine;

public class UIButtonController : MonoBehaviour {

	public enum enUIButtonAction {
		ShowStats,
		Action_Eat,
		Action_Drink,
		Action_Smoke,
		Action_PhoneCall,
		Action_Clothes,
		Action_ScrollLeft,
		Action_ScrollRight,
		Action_Dance,
		ShowRewards,
		EQUIP_Cap,
		EQUIP_Beanie,
		EQUIP_Jeans,
		EQUIP_HoodieUP,
		EQUIP_HoodieDOWN,
		EQUIP_TrackTop,
		EQUIP_TrackBottom,
		EQUIP_HeadA,
		EQUIP_HeadB,
		EQUIP_Bling,
		FB_SS,
		FB_SC,
		Restart
	}
	
	public delegate void UIButtonEvent (enUIButtonAction buttonAction);
	public static event UIButtonEvent UIButtonEventHandler;

	public enUIButtonAction buttonAction;
	public UILabel quantityLabel;

	void Start () {
		refreshUI();
		ChavController.evDirtyUI += refreshUI;
	}

	void OnDestroy () {
		ChavController.evDirtyUI -= refreshUI;
	}
	
	void OnClick() {
		// The null check avoids an exception when no listener is subscribed.
		if (UIButtonEventHandler != null) {
			UIButtonEventHandler(buttonAction);
		}
	}
	
	public void refreshUI () {
		// Only the five action buttons below write quantityLabel; for every other action the label
		// is left untouched.
		switch (buttonAction) {
		case enUIButtonAction.Action_Drink : quantityLabel.text = PlayerData.consumable_BEER.ToString();break;
		case enUIButtonAction.Action_Eat : quantityLabel.text = PlayerData.consumable_BURGER.ToString();break;
		case enUIButtonAction.Action_Smoke : quantityLabel.text = PlayerData.consumable_SMOKES.ToString();break;
		case enUIButtonAction.Action_PhoneCall : quantityLabel.text = PlayerData.consumable_PHONECREDIT.ToString();break;
		case enUIButtonAction.Action_Dance : quantityLabel.text = "-";break;
		}
	}
}
