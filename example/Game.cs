// The host's part of the game, which Unity would do: the scene that its scene file holds, built in
// code (every object the scripts find by name, every inspector field wired, blank placeholders
// for art, sound and clips with a length), the frames, and the input a player gives.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Mode = HeadController.enHeadControllerMode;
using Action = UIButtonController.enUIButtonAction;

/// <summary>
/// Builds the scene, then drives it one frame at a time. Every input method runs at least one Step,
/// so what a click, swipe or key sets off has already gone through a whole frame when the method
/// returns.
/// </summary>
public class Game
{
	/// <summary>
	/// Each Step advances the engine by exactly this much (about 0.0167 s), even when real time has
	/// fallen behind, so game time never jumps.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// Build fills these from the objects it wires, so callers can reach the main scripts without
	/// finding them by name.
	/// </summary>
	public ChavController chav;
	public PedManager pedManager;
	public WeatherController weather;
	public GameOverPanelController gameOver;
	public PropController can;
	public InvEquipment equipment;

	/// <summary>Every text a label has shown, as "name: text", in order.</summary>
	public readonly List<string> screen = new List<string>();
	/// <summary>
	/// Every label made through Label or Reward, in creation order; Step checks them in this order,
	/// so changes within one frame reach the screen in that order.
	/// </summary>
	readonly List<UILabel> _labels = new List<UILabel>();
	/// <summary>
	/// The last text recorded for each label; a label is added to screen again only when its text
	/// differs from this.
	/// </summary>
	readonly Dictionary<UILabel, string> _shown = new Dictionary<UILabel, string>();
	/// <summary>
	/// Null unless realTime was asked for; null turns off both the pacing and the console printing
	/// in Step.
	/// </summary>
	readonly Stopwatch _clock;
	/// <summary>
	/// Seconds since the clock started at which the current frame is due; it grows by FrameTime on
	/// each Step.
	/// </summary>
	double _nextFrame;

	/// <summary>Builds the scene. In real time, frames are paced to the clock and the screen is printed.</summary>
	public Game(bool realTime = false)
	{
		// The engine host is static, so a second Game would otherwise share the scene of the first
		// one.
		EngineHost.Reset();
		// The clock starts before Build, so the time spent building counts against the first
		// frames, which then run without sleeping until they catch up.
		if (realTime) _clock = Stopwatch.StartNew();
		Build();
	}

	public void Step()
	{
		if (_clock != null)
		{
			// Example: on the third Step the frame is due at 0.05 s; if the clock reads 0.03 s the
			// thread sleeps 0.02 s, and if the clock is already past 0.05 s it does not sleep.
			_nextFrame += FrameTime;
			double ahead = _nextFrame - _clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
		EngineHost.Step(FrameTime);
		foreach (var label in _labels)
		{
			// A label with null text is skipped and keeps its last recorded text, so if it returns
			// to that same text, nothing new is added.
			if (label.text == null || _shown.TryGetValue(label, out var shown) && shown == label.text) continue;
			_shown[label] = label.text;
			// Only "\r\n" is joined into " / " to keep each entry on one line; a lone "\n" stays
			// as it is.
			screen.Add(label.name + ": " + label.text.Replace("\r\n", " / "));
			if (_clock != null) Console.WriteLine(screen[screen.Count - 1]);
		}
	}

	public void Wait(float seconds)
	{
		// The number of frames is seconds / FrameTime rounded to the nearest whole number: 0.5 s
		// gives 30 frames, 2 s gives 120, and 0.005 s gives 0, so nothing runs.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Step();
	}

	public void Click(string name)
	{
		var target = GameObject.Find(name);
		// A missing name, or one whose only objects are inactive or prefabs, is reported; the
		// frame below still runs.
		if (target == null) Console.WriteLine("Nothing named " + name + " to click.");
		else target.SendMessage("OnClick");
		// The frame lets the click's effects (Update reactions and queued destroys) take place
		// before the next input.
		Step();
	}

	/// <summary>A press in the middle of the screen, a drag of 100 pixels, a release.</summary>
	public void Swipe(string direction)
	{
		// Integer division: a width of 801 gives a start x of 400.
		var start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		// Any word other than up, down or left drags to the right.
		var drag = direction == "up" ? Vector3.up : direction == "down" ? Vector3.down : new Vector3(direction == "left" ? -1 : 1, 0, 0);
		// Three frames, so a reader of the mouse sees the press, the 100-pixel move and the
		// release each on a frame of their own; TouchDetector's default swipeDistance of 50 is
		// passed on the middle frame.
		Input.SetMouse(true, start);
		Step();
		Input.SetMouse(true, start + drag * 100);
		Step();
		Input.SetMouse(false, start + drag * 100);
		Step();
	}

	public void Key(KeyCode key)
	{
		Input.PressKey(key);
		Step();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are relative to the parent; reparenting
	/// a new object keeps its world pose, which is then overwritten by the local one.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

	/// <summary>
	/// Only labels made here (or through Reward) are watched by Step; a UILabel added any other way
	/// never reaches screen.
	/// </summary>
	UILabel Label(string name, GameObject parent)
	{
		var label = Add<UILabel>(Go(name, parent));
		_labels.Add(label);
		return label;
	}

	/// <summary>
	/// The object is named after the action, so for example Action.Restart gives "Restart" and
	/// Click("Restart") reaches this button.
	/// </summary>
	static UIButtonController Button(Action action, GameObject parent, float x = 0)
	{
		var button = Add<UIButtonController>(Go(action.ToString(), parent, x));
		button.buttonAction = action;
		return button;
	}

	/// <summary>
	/// Root at z -1, Hips 1 above it, Spine 0.3 above Hips, with Head and both hands under Spine;
	/// the mesh objects hang straight off the root. Both rigs built from this have the same names,
	/// so a lookup by bone name works in either.
	/// </summary>
	static GameObject Rig(string name)
	{
		var root = Go(name, null, 0, 0, -1);
		var spine = Go("mixamorig:Spine", Go("mixamorig:Hips", root, 0, 1, 0), 0, 0.3f, 0);
		Go("mixamorig:Head", spine, 0, 0.6f, 0);
		Go("mixamorig:RightHand", spine, -0.4f, 0.2f, 0);
		Go("mixamorig:LeftHand", spine, 0.4f, 0.2f, 0);
		foreach (var mesh in new[] { "chav_head", "chav_Head2", "chav_legs", "chav_jeans", "chav_torso", "chav_hoodie_up", "chav_hoodie_down", "Bling_2" })
			Add<SkinnedMeshRenderer>(Go(mesh, root));
		return root;
	}

	/// <summary>
	/// The object is named "anim_" plus the description; by default an anim is not an action and
	/// keeps the head in Distance mode.
	/// </summary>
	static Anim MakeAnim(GameObject group, string description, float length, string user = null, bool action = false, Mode head = Mode.Distance)
	{
		var anim = Add<Anim>(Go("anim_" + description, group));
		anim.description = description;
		anim.descriptionUser = user;
		anim.isAction = action;
		anim.headMode = head;
		anim.clip = new AnimationClip(description, length);
		return anim;
	}

	/// <summary>
	/// The event goes on the anim's own object, so one anim can carry several events, such as the
	/// drink's PropON and PropOFF.
	/// </summary>
	static AnimEvent Event(Anim anim, Enums.enAnimEventType type, float time)
	{
		var animEvent = Add<AnimEvent>(anim.gameObject);
		animEvent.eventType = type;
		animEvent.eventTime = time;
		return animEvent;
	}

	/// <summary>
	/// The prefab is an asset, so it is never found by Find nor run by a frame until it is copied.
	/// </summary>
	static PropController Prop(GameObject props, string name, Enums.enChavBone bone, float destroyAfter = 0)
	{
		var prop = Add<PropController>(Go("prop_" + name, props));
		prop.prefab = EngineHost.Prefab(name);
		prop.bone = bone;
		// The Destruct goes on the prefab itself so that every copy carries it; a destroyAfter of
		// 0 or less adds none.
		if (destroyAfter > 0) Add<Destruct>(prop.prefab)._destroyAfterSeconds = destroyAfter;
		return prop;
	}

	// Particles that destroy themselves when done, their emission held back one frame.
	static GameObject Burst(string name)
	{
		var fx = EngineHost.Prefab(name);
		Add<CFX_AutoDestructShuriken>(fx).particleSystem.duration = 1f;
		Add<CFX_ShurikenThreadFix>(fx);
		return fx;
	}

	// A pick-up that pops up and spins, then takes itself away.
	static GameObject PickUp(string name)
	{
		var fx = EngineHost.Prefab(name);
		// The spinning script sits on a child at one hundredth of the pick-up's scale.
		Add<Powerup>(Go("icon", fx)).transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		return fx;
	}

	static GameObject Stars()
	{
		// The parent carries no particles of its own; each of the three children gets a 1.5 s
		// duration and a speed of 2.
		var fx = EngineHost.Prefab("FX_Star");
		Add<CFX_AutodestructWhenNoChildren>(fx);
		for (int i = 0; i < 3; i++)
		{
			var star = Go("star", fx);
			Add<CFX_AutoDestructShuriken>(star).particleSystem.duration = 1.5f;
			Add<CFX_Demo_RandomDir>(star);
			Add<CFX_Demo_RandomDirectionTranslate>(star).speed = 2f;
		}
		return fx;
	}

	static ContextButton Context(string name, GameObject ui, ContextButton.enContextAction action)
	{
		var go = Go(name, ui);
		var button = Add<ContextButton>(go);
		button.contextAction = action;
		button.button = Add<UIButton>(go);
		button.background = Add<UISprite>(Go(name + "_Background", go));
		return button;
	}

	/// <summary>
	/// The title and description go through Label, so reward texts appear on screen like any other
	/// label.
	/// </summary>
	RewardButtonController Reward(string name, GameObject parent, RewardButtonController.enRewardType type, bool popUp)
	{
		var go = Go(name, parent);
		var reward = Add<RewardButtonController>(go);
		reward.rewardType = type;
		reward.isPopUp = popUp;
		reward.labelTitle = Label(name + "_Title", go);
		reward.labelDesc = Label(name + "_Desc", go);
		reward.spriteIcon = Add<UISprite>(Go(name + "_Icon", go));
		reward.spriteStar = Add<UISprite>(Go(name + "_Star", go));
		// Each reward's EQUIP button sends the matching EQUIP_ action; the pop-up's does nothing.
		var equip = popUp ? Go(name + "_Equip", go) : Button(Enum.Parse<Action>("EQUIP_" + type, true), go).gameObject;
		reward.equipButton = Add<UIButton>(equip);
		return reward;
	}

	/// <summary>
	/// No frame has run yet, so adding components wakes nothing; every Awake and OnEnable comes on
	/// the first Step, after all the fields below are wired, object by object in creation order.
	/// </summary>
	void Build()
	{
		var chavRig = Rig("chav_mixamo");
		Add<Animation>(chavRig);
		Add<AudioSource>(chavRig);
		var rag = Rig("chav_rag");
		// The rag rig's Hips gets a Rigidbody; the main rig gets none.
		Add<Rigidbody>(rag.transform.Find("mixamorig:Hips").gameObject);

		var controller = Go("ChavController");
		var head = Add<HeadController>(controller);
		head.headBone = chavRig.transform.FindInHierarchy("mixamorig:Head");
		Add<AudioSource>(controller);
		chav = Add<ChavController>(controller);

		var props = Go("PROPS");
		can = Prop(props, "can", Enums.enChavBone.mixamorig_RightHand);
		can.DestroyOnDisable = true;
		can.ReceiveDestroyNotifications = true;
		// Matches "key C" in Program's input.
		can.DebugToggle = KeyCode.C;

		// The five groups hang under the ChavController object, beside its HeadController and
		// ChavController.
		var anims = Go("ANIMS", controller);
		var idle = Go("IDLE", anims);
		var angry = Go("ANGRY", anims);
		var bored = Go("BORED", anims);
		var actions = Go("ACTIONS", anims);
		var hurt = Go("HURT", anims);
		MakeAnim(idle, "Idle_LookAround", 2f);
		MakeAnim(angry, "Angry_Stomp", 2f);
		MakeAnim(bored, "Bored_Sigh", 2f);
		// The care actions run 3 s with the head left to the animation; the punch below keeps the
		// default Distance mode.
		MakeAnim(actions, "Action_Eat", 3f, "eating a burger", true, Mode.DISABLED);
		var drink = MakeAnim(actions, "Action_Drink", 3f, "drinking a beer", true, Mode.DISABLED);
		// The can is switched on at 0.1 and off at 0.9 in the drink.
		Event(drink, Enums.enAnimEventType.PropON, 0.1f).propController = can;
		Event(drink, Enums.enAnimEventType.PropOFF, 0.9f).propController = can;
		MakeAnim(actions, "Action_Smoke", 3f, "smoking a fag", true, Mode.DISABLED);
		MakeAnim(actions, "Action_PhoneCall", 3f, "on the phone", true, Mode.DISABLED);
		MakeAnim(actions, "Action_Dance", 3f, "dancing", true, Mode.DISABLED);
		// A 0.6 s punch whose MugPed event fires at 0.25.
		Event(MakeAnim(actions, "Action_Punch", 0.6f, "punching", true), Enums.enAnimEventType.MugPed, 0.25f);
		var spew = MakeAnim(actions, "DrunkSpew", 2f, "spewing", true, Mode.DISABLED);
		Event(spew, Enums.enAnimEventType.PropInstance, 0.3f).propController = Prop(props, "spew", Enums.enChavBone.mixamorig_Head, 3f);
		// Four hurt anims that are not actions, each playing the same "ouch" clip at 0.1.
		foreach (var punch in new[] { "PunchFace", "PunchBack", "PunchSideRight", "PunchSideLeft" })
			Event(MakeAnim(hurt, punch, 0.5f, "taking a beating", false, Mode.DISABLED), Enums.enAnimEventType.PlayAudio, 0.1f).audioClip = new AudioClip("ouch", 0.5f);
		var electrocute = MakeAnim(hurt, "Electrocute", 2f, "being electrocuted", true, Mode.DISABLED);
		Event(electrocute, Enums.enAnimEventType.PlayAudio, 0f).audioClip = new AudioClip("zap", 1.5f);
		// The zap starts at 0 and the KillChav event follows at 0.75.
		Event(electrocute, Enums.enAnimEventType.KillChav, 0.75f);

		var ui = Go("UI");
		var bar = Go("MessageBar", ui);
		var messageBar = Add<MessageBarController>(bar);
		messageBar.label = Label("MessageLabel", bar);
		Add<AudioSource>(bar).clip = new AudioClip("blip", 0.2f);

		var actionBar = Go("ActionBar", ui);
		var actionBarController = Add<ActionBarController>(actionBar);
		var buttons = Go("Buttons", actionBar);
		// stock[i] names the quantity label of care[i]: the Action_Eat button's label is
		// "Burgers".
		string[] stock = { "Burgers", "Beers", "Fags", "Credit", "Dances" };
		Action[] care = { Action.Action_Eat, Action.Action_Drink, Action.Action_Smoke, Action.Action_PhoneCall, Action.Action_Dance };
		for (int i = 0; i < care.Length; i++)
			Button(care[i], buttons, i < 4 ? i * 100 : 1000).quantityLabel = Label(stock[i], buttons);
		actionBarController.chavController = chav;
		actionBarController.buttonsContainer = buttons.transform;
		actionBarController.buttonScrollLeft = Button(Action.Action_ScrollLeft, actionBar).transform;
		actionBarController.buttonScrollRight = Button(Action.Action_ScrollRight, actionBar).transform;
		actionBarController.labelPanelDescription = Label("PanelDescription", actionBar);
		// Set before any frame, so the first Step records this text unless a script has changed it
		// by the end of that frame.
		actionBarController.labelPanelDescription.text = "Food & Drink";
		Button(Action.ShowStats, ui);
		Button(Action.ShowRewards, ui);

		var statsPanel = Go("StatsPanel", ui, 0, 1000);
		var stats = Add<StatsPanelController>(statsPanel);
		stats.chavController = chav;
		stats.bar_Health = Add<UISlicedSprite>(Go("bar_Health", statsPanel));
		stats.bar_Food = Add<UISlicedSprite>(Go("bar_Food", statsPanel));
		stats.bar_Drink = Add<UISlicedSprite>(Go("bar_Drink", statsPanel));
		stats.bar_Nicotene = Add<UISlicedSprite>(Go("bar_Nicotene", statsPanel));
		stats.bar_Anger = Add<UISlicedSprite>(Go("bar_Anger", statsPanel));
		stats.bar_Drunk = Add<UISlicedSprite>(Go("bar_Drunk", statsPanel));
		stats.bar_Boredom = Add<UISlicedSprite>(Go("bar_Boredom", statsPanel));

		var rewards = Go("RewardsPanel", ui, 0, 1000);
		Add<RewardsPanelController>(rewards);
		// One reward per enum value, named "Reward_" plus the value.
		foreach (RewardButtonController.enRewardType type in Enum.GetValues(typeof(RewardButtonController.enRewardType)))
			Reward("Reward_" + type, rewards, type, false);
		// The pop-up always shows the HeadA type when it is built; its equip object has no button
		// action.
		var popUp = Reward("RewardPopUp", ui, RewardButtonController.enRewardType.HeadA, true);
		Add<AudioSource>(popUp.gameObject).clip = new AudioClip("fanfare", 1f);

		var over = Go("GameOverPanel", ui, 0, 1000);
		gameOver = Add<GameOverPanelController>(over);
		gameOver.chavController = chav;
		gameOver.labelSummary = Label("Summary", over);
		gameOver.labelScore = Label("Score", over);
		gameOver.labelHIScore = Label("HIScore", over);
		gameOver.labelTODD = Label("Tip", over);
		Button(Action.Restart, over);
		Button(Action.FB_SS, over);
		Button(Action.FB_SC, over);

		var splash = Add<StartUpController>(Go("Splash", ui));
		splash.sprite_BG = Add<UISprite>(Go("Splash_BG", splash.gameObject));
		splash.sprite_LOGO = Add<UISprite>(Go("Splash_Logo", splash.gameObject));

		var sky = Go("Weather", null, 0, 10, 0);
		weather = Add<WeatherController>(sky);
		weather.messageBar = messageBar;
		weather.audio_rain = Add<AudioSource>(Go("RainSound", sky));
		weather.audio_rain.clip = new AudioClip("rain", 10f);
		weather.audio_thunder = Add<AudioSource>(Go("ThunderSound", sky));
		weather.audio_thunder.clip = new AudioClip("thunder", 3f);
		// The same Material object is the render skybox and the weather's skybox, and the
		// clear-sky ambient is set as the starting ambient.
		RenderSettings.skybox = weather.skyBoxMaterial = new Material();
		RenderSettings.ambientLight = weather.ambient_clearSky = new Color(0.8f, 0.8f, 0.8f);
		weather.ambient_raining = new Color(0.5f, 0.5f, 0.6f);
		weather.ambient_stormy = new Color(0.3f, 0.3f, 0.4f);
		weather.ambient_lightningFlash = new Color(1f, 1f, 1f);
		weather.prefab_rainLight = EngineHost.Prefab("rain_light");
		weather.prefab_rainHeavy = EngineHost.Prefab("rain_heavy");
		// Each copy of the rain prefabs gets a 3 s duration.
		Add<CFX_AutoDestructShuriken>(weather.prefab_rainLight).particleSystem.duration = 3f;
		Add<CFX_AutoDestructShuriken>(weather.prefab_rainHeavy).particleSystem.duration = 3f;
		weather.prefab_lightning = EngineHost.Prefab("lightning");
		weather.contextButtonLightning = Context("ContextLightning", ui, ContextButton.enContextAction.Lightning);

		var camera = Go("Main Camera", null, 0, 2.5f, 8);
		Add<CameraController>(camera);

		var bus = Go("Bus", null, -100, 0, -8);
		bus.transform.rotation = Quaternion.Euler(0, 90, 0);
		Add<BusController>(bus);

		// The pedestrian is a prefab with a head bone 1.8 above its root and three 2 s death
		// clips; the manager's list holds only this one.
		var ped = EngineHost.Prefab("ped");
		ped.transform.rotation = Quaternion.Euler(0, -90, 0);
		Add<PedController>(ped);
		Add<HeadController>(ped).headBone = Go("Head", ped, 0, 1.8f, 0).transform;
		var pedAnimation = Add<Animation>(ped);
		foreach (var die in new[] { "Zomb_Die1", "Zomb_Die2", "Zomb_Die3" }) pedAnimation.AddClip(new AnimationClip(die, 2f), die);
		pedManager = Add<PedManager>(Go("PedManager", null, 0, 0, 0.9f));
		pedManager.prefab_peds = new List<GameObject> { ped };

		Add<TouchDetector>(Go("TouchDetector"));

		chav.Style_Head = Enums.enChavHead.HeadA;
		chav.prop_cap = Prop(props, "cap", Enums.enChavBone.mixamorig_Head);
		chav.prop_beanie = Prop(props, "beanie", Enums.enChavBone.mixamorig_Head);
		chav.clip_Idle_Normal = new AnimationClip("Idle_Normal", 2f);
		chav.clip_Idle_Drunk = new AnimationClip("Idle_Drunk", 2f);
		chav.headController = head;
		chav.messageBar = messageBar;
		chav.weatherController = weather;
		chav.stat_Health = 1f;
		// The player starts at full health, with hunger, thirst and smoke at 0.75.
		chav.stat_Hunger = chav.stat_Thirst = chav.stat_Smoke = 0.75f;
		chav.stat_modifier_tiny = 0.01f;
		chav.stat_modifier_small = 0.1f;
		chav.stat_modifier_large = 0.25f;
		chav.ragDollPrefab = rag;
		chav.audio_Die = new AudioClip("die", 2f);
		chav.audio_sparkle = new AudioClip("sparkle", 1f);
		chav.audio_punch = new AudioClip("punch", 0.5f);
		chav.audio_badBeep = new AudioClip("bad_beep", 0.5f);
		chav.prefab_FX_drunk = Burst("FX_drunk");
		chav.prefab_FX_HealthUp = Burst("FX_HealthUp");
		chav.prefab_FX_HealthDown = Burst("FX_HealthDown");
		chav.prefab_FX_Happy = Burst("FX_Happy");
		chav.prefab_FX_Sad = Burst("FX_Sad");
		chav.prefab_FX_Star = Stars();
		chav.prefab_FX_Respawn = EngineHost.Prefab("FX_Respawn");
		Add<CFX2_AutoRotate>(chav.prefab_FX_Respawn);
		Add<Destruct>(chav.prefab_FX_Respawn)._destroyAfterSeconds = 2f;
		chav.prefab_FX_GetSmokes = PickUp("FX_GetSmokes");
		chav.prefab_FX_GetBeers = PickUp("FX_GetBeers");
		chav.prefab_FX_GetFood = PickUp("FX_GetFood");
		chav.prefab_FX_GetPhoneCredit = PickUp("FX_GetPhoneCredit");
		chav.gameOverPanel = gameOver;
		chav.pedManager = pedManager;
		// The chav's camera is the one on "Main Camera", not the demo camera below.
		chav.mainCamera = Add<Camera>(camera);
		chav.contextButtonFighting = Context("ContextFighting", ui, ContextButton.enContextAction.Punch);
		chav.ped_blood = Prop(props, "ped_blood", Enums.enChavBone.mixamorig_RightHand, 5f);
		chav.ped_hit = Prop(props, "ped_hit", Enums.enChavBone.mixamorig_RightHand, 1f);
		chav.rewardPopUp = popUp;

		// The scripts that the game's scene has no place for, each on a small object of its own.
		var demoCamera = Go("DemoCamera", null, 0, 3, 10);
		Add<Camera>(demoCamera);
		// The demo camera turns about the main chav rig.
		Add<CFX_Demo_RotateCamera>(demoCamera).rotationCenter = chavRig.transform;
		var database = new InvDatabase();
		database.items.Add(new InvBaseItem { name = "Bat", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
		database.items.Add(new InvBaseItem { name = "Cap", slot = InvBaseItem.Slot.Head, minItemLevel = 1, maxItemLevel = 5 });
		// A static list, so it is replaced here rather than kept from an earlier Game.
		InvDatabase.list = new List<InvDatabase> { database };
		var kit = Go("EquipItems");
		equipment = Add<InvEquipment>(kit);
		Add<EquipItems>(kit).itemIDs = new[] { 0, 1 };
		Add<EquipRandomItem>(Go("EquipRandomItem")).equipment = equipment;
		var slot = Add<UIEquipmentSlot>(Go("EquipmentSlot"));
		slot.equipment = equipment;
		slot.slot = InvBaseItem.Slot.Weapon;
		// Static as well, cleared so no item carried in an earlier Game remains.
		UIItemSlot.carriedItem = null;
	}
}
