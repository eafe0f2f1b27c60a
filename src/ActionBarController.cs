/*
 * Slides a two-page action bar between a food-and-drink page and a toys page when
 * UIButtonController broadcasts scroll events. The handler only moves a target position and swaps
 * which scroll arrow is shown; Update then eases the container toward that target each frame.
 */
using UnityEngine;

public class ActionBarController : MonoBehaviour {

	public ChavController chavController;
	public Transform buttonsContainer;
	public Transform buttonScrollLeft;
	public Transform buttonScrollRight;

	public UILabel labelPanelDescription;

	enum enActionBarPage {
		FoodAndDrink,
		Toys
	}

	enActionBarPage actionBarPage = enActionBarPage.FoodAndDrink;

	void Start () {

		buttonScrollLeft.gameObject.SetActive(false);
		buttonScrollRight.gameObject.SetActive(true);

		UIButtonController.UIButtonEventHandler += buttonEvent;
		// The target starts at the container's placed position, so the first page is wherever it
		// sits in the scene.
		desiredButtonPanelPosition = buttonsContainer.localPosition;
	}

	void OnDestroy () {
		UIButtonController.UIButtonEventHandler -= buttonEvent;
	}

	Vector3 desiredButtonPanelPosition;

	void Update () {
		// Each frame covers a deltaTime × 5 share of the remaining gap, so the slide slows as it
		// nears the target.
		buttonsContainer.localPosition = Vector3.Lerp(buttonsContainer.localPosition, desiredButtonPanelPosition, Time.deltaTime * 5);
	}

	public void buttonEvent (UIButtonController.enUIButtonAction buttonAction) {
		// The page check stops repeated scroll events from moving more than one page, keeping the
		// target within two positions 1000 units apart.
		if (buttonAction == UIButtonController.enUIButtonAction.Action_ScrollRight && actionBarPage == enActionBarPage.FoodAndDrink) {
			actionBarPage = enActionBarPage.Toys;
			desiredButtonPanelPosition.x -= 1000;
			labelPanelDescription.text = "Toys";

			buttonScrollLeft.gameObject.SetActive(true);
			buttonScrollRight.gameObject.SetActive(false);
		}
		
		if (buttonAction == UIButtonController.enUIButtonAction.Action_ScrollLeft && actionBarPage == enActionBarPage.Toys) {
			actionBarPage = enActionBarPage.FoodAndDrink;
			desiredButtonPanelPosition.x += 1000;
			labelPanelDescription.text = "Food & Drink";
			
			buttonScrollLeft.gameObject.SetActive(false);
			buttonScrollRight.gameObject.SetActive(true);

		}
	}
}
