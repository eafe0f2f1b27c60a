/*
 * Fills a reward entry's icon, title, description, equip button and star from its reward type and
 * the achievement flags in PlayerData. It refreshes whenever ChavController raises evDirtyUI. With
 * isPopUp set, the same component works as a banner: PopUp sets the type, starts a five-second
 * timer and plays the sound, and Update slides the banner into view while the timer runs.
 */
using UnityEngine;

public class RewardButtonController : MonoBehaviour {

	public enum enRewardType {
		HeadA,
		HeadB,
		TrackBottom,
		TrackTop,
		HoodieDown,
		HoodieUp,
		Cap,
		Beanie,
		Bling,
		Jeans
	}

	public enRewardType rewardType;

	public UILabel labelTitle;
	public UILabel labelDesc;
	public UISprite spriteIcon;
	public UIButton equipButton;
	public UISprite spriteStar;

	/// <summary>
	/// When set, the entry slides on screen during PopUp and never shows its equip button.
	/// </summary>
	public bool isPopUp;

	private float _popUpTime;

	void Start () {
		ChavController.evDirtyUI += refreshUI;
		// Called once here so the labels are filled before any evDirtyUI event arrives.
		refreshUI ();
	}

	void OnDestroy () {
		ChavController.evDirtyUI -= refreshUI;
	}

	void Update () {
		if (_popUpTime > 0) _popUpTime -= Time.deltaTime;
		
		if (isPopUp) {
			// While the timer is positive the banner eases to y 940, then back out to 1500 once it
			// runs out.
			transform.localPosition = Vector3.Lerp (transform.localPosition, new Vector3 (0, (_popUpTime > 0) ? 940 : 1500, 0), Time.deltaTime * 5);			
		}
	}
	
	public void PopUp (enRewardType rT) {
		rewardType = rT;
		_popUpTime = 5.0f;
		refreshUI();
		audio.Play ();
	}

	public void refreshUI () {
		
		// A locked reward hides the equip button and shows the star. Each unlock flag is read on
		// every refresh, so a change in PlayerData appears on the next evDirtyUI. HeadA,
		// TrackBottom and TrackTop are always equippable.
		switch (rewardType) {
		case enRewardType.HeadA : 
			spriteIcon.spriteName = "ui_headA";
			labelTitle.text = "McKenzie (Character)";
			labelDesc.text = "select EQUIP to\r\nplay as this character.";
			equipButton.transform.gameObject.SetActive(true);
			spriteStar.enabled = false;
			break;
		case enRewardType.HeadB : 
			spriteIcon.spriteName = "ui_headB";
			labelTitle.text = "Callum (Character)";
			labelDesc.text = "Post your score to Facebook\r\nto unlock this character.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_FACEBOOK_SCORE);
			spriteStar.enabled = !PlayerData.achievement_FACEBOOK_SCORE;
			break;
		case enRewardType.TrackBottom : 
			spriteIcon.spriteName = "ui_trackbottom";
			labelTitle.text = "Joggers";
			labelDesc.text = "select EQUIP to\r\nwear this item.";
			equipButton.transform.gameObject.SetActive(true);
			spriteStar.enabled = false;
			break;
		case enRewardType.TrackTop : 
			spriteIcon.spriteName = "ui_tracktop";
			labelTitle.text = "Tracksuit";
			labelDesc.text = "select EQUIP to\r\nwear this item.";
			equipButton.transform.gameObject.SetActive(true);
			spriteStar.enabled = false;
			break;
		case enRewardType.Jeans : 
			spriteIcon.spriteName = "UI_jeans";
			labelTitle.text = "Dumb Struck";
			labelDesc.text = "Kill your chav using \r\nthe forces of nature.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_LIGHTNING);
			spriteStar.enabled = !PlayerData.achievement_LIGHTNING;
			break;
		case enRewardType.HoodieDown : 
			spriteIcon.spriteName = "ui_hooddown";
			labelTitle.text = "Beat Down";
			labelDesc.text = "Show your chav who's\r\nin charge.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_BEATDOWN);
			spriteStar.enabled = !PlayerData.achievement_BEATDOWN;
			break;
		case enRewardType.HoodieUp : 
			spriteIcon.spriteName = "ui_hoodup";
			labelTitle.text = "GBH";
			labelDesc.text = "Punch a passing\r\npedestrian.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_PUNCHPED);
			spriteStar.enabled = !PlayerData.achievement_PUNCHPED;
			break;
		case enRewardType.Cap : 
			spriteIcon.spriteName = "ui_cap";
			labelTitle.text = "Pavement Pizza";
			labelDesc.text = "Get your chav so drunk\r\nthat he throws up.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_THROWUP);
			spriteStar.enabled = !PlayerData.achievement_THROWUP;
			break;
		case enRewardType.Beanie : 
			spriteIcon.spriteName = "ui_beanie";
			labelTitle.text = "Technicolour Coat";
			labelDesc.text = "Throw up on a pedestrian\r\nto unlock this item.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_THROWUP_ONPED);
			spriteStar.enabled = !PlayerData.achievement_THROWUP_ONPED;
			break;
		case enRewardType.Bling : 
			spriteIcon.spriteName = "ui_bling";
			labelTitle.text = "Bling";
			labelDesc.text = "post a screenshot to Facebook\r\nto unlock this item.";
			equipButton.transform.gameObject.SetActive(PlayerData.achievement_FACEBOOK_SHOT);
			spriteStar.enabled = !PlayerData.achievement_FACEBOOK_SHOT;
			break;
		}

		// Runs after the switch, so a pop-up hides the equip button even for unlocked rewards.
		if (isPopUp) {
			equipButton.transform.gameObject.SetActive(false);
		}
	}

}
