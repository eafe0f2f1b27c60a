/*
 * Slides the game-over panel in or out according to showPanel, and rebuilds its labels whenever
 * ChavController raises evDirtyUI. refreshUI splits survival time into minutes and seconds and
 * scores 100 points per whole second. It raises the stored high score when beaten and picks one of
 * twelve tips at random.
 */
using UnityEngine;

public class GameOverPanelController : MonoBehaviour {

	public bool showPanel;
	public ChavController chavController;

	public UILabel labelSummary;
	public UILabel labelScore;
	public UILabel labelHIScore;
	public UILabel labelTODD;

	void Start () {
		ChavController.evDirtyUI += refreshUI;
	}

	void OnDestroy () {
		ChavController.evDirtyUI -= refreshUI;
	}
	
	void Update () {
		// The hidden position is 1000 units up, and the deltaTime × 10 factor eases the panel
		// toward it.
		transform.localPosition = Vector3.Lerp(transform.localPosition,new Vector3(0,showPanel ? 0 : 1000,0),Time.deltaTime * 10);
	}

	public void refreshUI () {

		int secs = (int)chavController._aliveSeconds;
		int mins = 0;
		// Example: 135 seconds loops twice, leaving mins 2 and secs 15.
		while (secs >= 60) {
			secs -= 60;
			mins ++;
		}
		labelSummary.text = "Your chav survived for\r\n" + mins + " MINUTES & " + secs + " SECONDS";
		// D8 pads the score to eight digits, so 135 seconds shows 00013500.
		labelScore.text = ( ((int)chavController._aliveSeconds) * 100).ToString("D8");

		// Only a strictly higher score replaces the stored high score.
		if ( ((int)chavController._aliveSeconds) * 100 > PlayerData.HI_SCORE) {
			PlayerData.HI_SCORE = ((int)chavController._aliveSeconds) * 100;
		}
		labelHIScore.text = PlayerData.HI_SCORE.ToString("D8");

		// The integer Random.Range excludes its upper bound, so tips runs from 0 to 11 and exactly
		// one line below matches.
		int tips = Random.Range (0, 12);

		if (tips == 0) labelTODD.text = ("Tip: eating burgers replenishes health,\r\nbut makes your chav thirsty.");
		if (tips == 1) labelTODD.text = ("Tip: drinking beer replenishes health,\r\nbut makes your chav want a fag.");
		if (tips == 2) labelTODD.text = ("Tip: If your chav needs a smoke,\r\nhe will start to get angry.");
		if (tips == 3) labelTODD.text = ("Tip: You can swipe the screen to\r\nsmack your chav around.");
		if (tips == 4) labelTODD.text = ("Tip: Assault pedestrians to get\r\nbeer, food and smokes.");
		if (tips == 5) labelTODD.text = ("Tip: Dancing, or phoning his mates,\r\nwill relieve boredom.");
		if (tips == 6) labelTODD.text = ("Tip: Check out the rewards section\r\nto see what you can unlock in-game.");
		if (tips == 7) labelTODD.text = ("Tip: Drinking too much beer will make your\r\nchav throw up.");
		if (tips == 8) labelTODD.text = ("Tip: When someone is about to walk past,\r\nyour chav will look at them.");
		if (tips == 9) labelTODD.text = ("Please share your score on Facebook to \r\nhelp us promote the game. Thanks!");
		if (tips == 10) labelTODD.text = ("Tap the STATS button to keep an eye on\r\nyour chav's health and other vitals.");
		if (tips == 11) labelTODD.text = ("Tip: This is a game.  Please do not really\r\ngo out and beat people up.");

	}
}
