/*
 * Runs one animated character as a virtual pet: seven float stats in the 0.05–1 range decay or
 * grow each frame, and taps, swipes, context buttons and UI buttons spend stock, play clips and
 * shift those stats. Update drives the flow in order: updateState ages the stats and runs the kill
 * and dead timers, updateHeadLook picks a look target, and updateRandomAnimation chooses an idle,
 * angry, bored or spew clip every five to ten seconds. Death is a countdown: _killTimer runs out,
 * DoRagDoll swaps the animated body for a ragdoll, and _deadTimer later shows the game-over panel.
 * resetChav clears that state. Start must find the character and both mesh sets before anything
 * else runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ChavController : MonoBehaviour 
{
	// Enums
	public Enums.enChavHead Style_Head;
	public Enums.enChavTop Style_Top;
	public Enums.enChavLegs Style_Legs;
	/// <summary>
	/// Cap and beanie are handled as a pair; the equip buttons turn the other one off.
	/// </summary>
	public PropController prop_cap;
	public PropController prop_beanie;
	public bool blingChain;
	public AnimationClip clip_Idle_Normal;
	public AnimationClip clip_Idle_Drunk;
	public HeadController headController;
	public MessageBarController messageBar;
	public WeatherController weatherController;
	/// <summary>
	/// Pet stats, kept by the clamp in updateState between 0.05 and 1; a health value at that 0.05
	/// floor is what the death checks look for.
	/// </summary>
	public float stat_Health;
	public float stat_Hunger;
	public float stat_Thirst;
	public float stat_Smoke;
	public float stat_Anger;
	public float stat_Drunk;
	public float stat_Bored;	
	/// <summary>
	/// Step sizes for stat changes; tiny is scaled by frame time and a random factor in
	/// updateState, while small and large are applied once per action.
	/// </summary>
	public float stat_modifier_tiny;
	public float stat_modifier_small;
	public float stat_modifier_large;
	/// <summary>
	/// Ragdoll body kept in step with the live body; Start stores it in _ragDoll, which
	/// SetupSubMeshes needs before it runs.
	/// </summary>
	public GameObject ragDollPrefab;
	public AudioClip audio_Die;
	public AudioClip audio_sparkle;
	public AudioClip audio_punch;
	public AudioClip audio_badBeep;
	public GameObject prefab_FX_drunk;
	public GameObject prefab_FX_HealthUp;
	public GameObject prefab_FX_HealthDown;
	public GameObject prefab_FX_Happy;
	public GameObject prefab_FX_Sad;
	public GameObject prefab_FX_Star;
	public GameObject prefab_FX_Respawn;
	public GameObject prefab_FX_GetSmokes;
	public GameObject prefab_FX_GetBeers;
	public GameObject prefab_FX_GetFood;
	public GameObject prefab_FX_GetPhoneCredit;
	public GameOverPanelController gameOverPanel;
	public PedManager pedManager;
	public Camera mainCamera;
	public ContextButton contextButtonFighting;
	public PropController ped_blood;
	public PropController ped_hit;
	public RewardButtonController rewardPopUp;
	
	// events
	public delegate void deDestroyProps();
	/// <summary>
	/// Static, so every subscriber hears it; it is raised in DoRagDoll before the body is swapped,
	/// and the null check on each raise covers the case of no subscribers.
	/// </summary>
	public static event deDestroyProps evDestroyProps;
	public delegate void deDirtyUI();
	/// <summary>
	/// Raised after any change to stock, achievements or the game-over panel so listeners can
	/// redraw; null when nobody has subscribed.
	/// </summary>
	public static event deDirtyUI evDirtyUI;

	// Privata local variables
	DateTime _tsChavStarted 		= DateTime.Now;
	/// <summary>
	/// Together with _tsChavStarted, gives the life span that DoRagDoll stores in _aliveSeconds.
	/// The score message reads _aliveSeconds.
	/// </summary>
	DateTime _tsChavDied 			= new DateTime();
	public float _aliveSeconds;
	/// <summary>
	/// Clip groups filled from the child objects under ANIMS; ExtractAnimations replaces each list
	/// outright, so these initial lists are never read.
	/// </summary>
	List<Anim> _anims_Idle 			= new List<Anim>();
	List<Anim> _anims_Angry 		= new List<Anim>();
	List<Anim> _anims_Bored 		= new List<Anim>();
	List<Anim> _anims_Actions 		= new List<Anim>();
	List<Anim> _anims_Hurt 			= new List<Anim>();
	GameObject _chav;
	HeadController _chavHC;
	SkinnedMeshRenderer _head_01;
	SkinnedMeshRenderer _head_02;
	SkinnedMeshRenderer _legs_01;
	SkinnedMeshRenderer _legs_02;
	SkinnedMeshRenderer _tops_01;
	SkinnedMeshRenderer _tops_02;
	SkinnedMeshRenderer _tops_03;
	SkinnedMeshRenderer _bling;
	SkinnedMeshRenderer _rag_head_01;
	SkinnedMeshRenderer _rag_head_02;
	SkinnedMeshRenderer _rag_legs_01;
	SkinnedMeshRenderer _rag_legs_02;
	SkinnedMeshRenderer _rag_tops_01;
	SkinnedMeshRenderer _rag_tops_02;
	SkinnedMeshRenderer _rag_tops_03;
	SkinnedMeshRenderer _rag_bling;
	/// <summary>
	/// The clip last started with makeCurrent set; animBusy, the busy message and the
	/// random-animation timer all read it.
	/// </summary>
	Anim _currentClip;
	/// <summary>
	/// Seconds until the next random clip; starts at 5, then is reset to 5–10 after each pick.
	/// </summary>
	float _randomAnimTimeOut 		= 5.0f;
	/// <summary>
	/// Hit lockout: set to 1 on a swipe and decayed at 2 per second, so touches are ignored for
	/// about half a second.
	/// </summary>
	float _takingDamage;
	/// <summary>
	/// Starts at 1 and drops by 2 per second, so Update does its one-off ragdoll-and-reset pass
	/// after about 0.5 s.
	/// </summary>
	float _initialPos				= 1.0f;
	GameObject _ragDoll;
	/// <summary>
	/// Delay before death; while positive, new kills, mugging, head look and random clips are all
	/// blocked.
	/// </summary>
	float _killTimer;
	/// <summary>
	/// Set to 5 at death; updateState counts it down only while it is above 1, so it rests at or
	/// just under 1 until resetChav clears it, and every 'dead' check keeps failing closed.
	/// </summary>
	float _deadTimer;
	/// <summary>
	/// Velocity change given to the ragdoll hips in DoRagDoll; each swipe direction sets its own
	/// value, and a zero value lets the ragdoll just slump.
	/// </summary>
	Vector3 _killForce;
	/// <summary>
	/// Position of the DrunkSpew clip in _anims_Actions, set by ExtractAnimations; updateState and
	/// updateRandomAnimation index the list with it every frame.
	/// </summary>
	int _spewAnimIndex;
	
	/// <summary>
	/// Order matters: _chav and _ragDoll must be set before SetupSubMeshes looks up renderers,
	/// SetupAnimations needs _chav, and DressChav needs the renderers.
	/// </summary>
	void Start()
	{
		FacebookUnityPlugin.Init("YOUR_FACEBOOK_APP_ID", new[] { "publish_stream" });
		FacebookUnityPlugin.Login();
		// Subscribes to static events, so OnDestroy has to remove the same handlers or the static
		// lists keep calling a destroyed object.
		UIButtonController.UIButtonEventHandler += new UIButtonController.UIButtonEvent(buttonEvent);
		ContextButton.ContextButtonEventHandler += new ContextButton.ContextButtonEvent(contextButtonEvent);
		TouchDetector.evTouchEvent 	+= touchEvent;
		_chav 						= GameObject.Find("chav_mixamo");
		_chavHC 					= (HeadController)GetComponent(typeof(HeadController));
		_ragDoll					= ragDollPrefab;
		SetupSubMeshes();
		SetupAnimations();
		DressChav();
	}
	
	void OnDestroy()
	{
		// A freshly built delegate works for removal because delegate equality compares target and
		// method.
		UIButtonController.UIButtonEventHandler -= new UIButtonController.UIButtonEvent(buttonEvent);
		ContextButton.ContextButtonEventHandler -= new ContextButton.ContextButtonEvent(contextButtonEvent);
		TouchDetector.evTouchEvent 	-= touchEvent;
	}

	void Update () 
	{
		// re-setup if spawned at non 0,0,0 position
		if( _initialPos > 0.0f )
		{
			// Example: at 60 fps this drops by about 0.033 per frame, so the pass fires near frame
			// 30. The pass does DoRagDoll and then resetChav, which records a life span and then
			// restarts the start timestamp.
			_initialPos -= Time.deltaTime * 2f;
			if( _initialPos <= 0.0f )
			{
				DoRagDoll ();
				resetChav();
			}
		}
		// Runs before head look and random clips, so a kill timer that expires this frame already
		// blocks both.
		updateState();
		updateHeadLook();
		
		// Debug keys: F10 redresses, F12 forces a ragdoll with an upward-back push, F11 respawns.
		if( Input.GetKeyDown( KeyCode.F10 ) )
			DressChav();

		if( Input.GetKeyDown( KeyCode.F12 ) )
		{
			_killForce = new Vector3( 0f, 25f, -25f );
			DoRagDoll();
		}
		if( Input.GetKeyDown( KeyCode.F11 ) )
			resetChav();
		
		if( _takingDamage > 0f )
			_takingDamage -= Time.deltaTime * 2f;
		
		// Once the current clip has ended and no hit is in progress, the head goes back to
		// Distance mode; without this it would keep whatever mode playClip last set.
		if( _currentClip != null )
		{
			if( !_currentClip.IsPlaying() && _takingDamage <= 0f )
				headController.headMode = HeadController.enHeadControllerMode.Distance;
		}

		updateRandomAnimation();
	}
	
	/// <summary>
	/// The four swipe cases differ only in which hurt clip plays and in the ragdoll push used if
	/// the hit proves fatal.
	/// </summary>
	public void touchEvent( TouchDetector.enTouchType touchType )
	{
		// A dead pet or one still recoiling from a hit ignores swipes, which caps hits at about
		// two per second.
		if( _deadTimer > 0f )
			return;
		
		if( _takingDamage > 0f )
			return;
		
		switch( touchType )
		{
		case TouchDetector.enTouchType.SwipeUp:
			playAnim( "PunchFace", _anims_Hurt, false );
			messageBar.clearMessages();
			messageBar.addMessage( "Your chav is taking a beating!." );
			Instantiate( prefab_FX_Sad, transform.position + Vector3.up * 3f, Quaternion.identity );
			audio.clip = audio_sparkle;
			audio.Play();
			// Starts the half-second lockout that also delays the head-mode reset and random clips
			// in Update.
			_takingDamage = 1.0f;
			stat_Anger += stat_modifier_large;
			stat_Bored -= stat_modifier_large;
			stat_Health -= stat_modifier_small;
			// Health is clamped to 0.05 at its lowest, so this fires once health has reached the
			// floor. Example: health 0.1 with a small modifier of 0.1 gives 0.0, which the clamp
			// later raises to 0.05.
			if( stat_Health <= 0.05f ) 
			{
				// A 0.25 s countdown lets the punch clip start before updateState turns the death
				// into a ragdoll.
				_killTimer = 0.25f;
				_killForce = new Vector3( 0f, 25f, -25f );
				// Achievements unlock once: the flag is set before the reward pops up, so later
				// fatal beatings skip this block.
				if( !PlayerData.achievement_BEATDOWN )
				{
					PlayerData.achievement_BEATDOWN = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.HoodieDown );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			break;
		case TouchDetector.enTouchType.SwipeDown:
			playAnim( "PunchBack", _anims_Hurt, false );
			messageBar.clearMessages();
			messageBar.addMessage( "Your chav is taking a beating!." );
			Instantiate( prefab_FX_Sad, transform.position + Vector3.up * 3f, Quaternion.identity );
			audio.clip = audio_sparkle;
			audio.Play();
			_takingDamage = 1.0f;
			stat_Anger += stat_modifier_large;
			stat_Bored -= stat_modifier_large;
			stat_Health -= stat_modifier_small;
			if( stat_Health <= 0.05f ) 
			{
				_killTimer = 0.25f;
				_killForce = new Vector3( 0f, 0f, 10f );
				if( !PlayerData.achievement_BEATDOWN )
				{
					PlayerData.achievement_BEATDOWN = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.HoodieDown );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			break;
		case TouchDetector.enTouchType.SwipeLeft:
			playAnim( "PunchSideRight", _anims_Hurt, false );
			messageBar.clearMessages();
			messageBar.addMessage( "Your chav is taking a beating!." );
			Instantiate( prefab_FX_Sad, transform.position + Vector3.up * 3f, Quaternion.identity );
			audio.clip = audio_sparkle;
			audio.Play();
			_takingDamage = 1.0f;
			stat_Anger += stat_modifier_large;
			stat_Bored -= stat_modifier_large;
			stat_Health -= stat_modifier_small;
			if( stat_Health <= 0.05f ) 
			{
				_killTimer = 0.25f;
				_killForce = new Vector3( 25f, 25f, -5f );
				if( !PlayerData.achievement_BEATDOWN )
				{
					PlayerData.achievement_BEATDOWN = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.HoodieDown );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			break;
		case TouchDetector.enTouchType.SwipeRight:
			playAnim( "PunchSideLeft", _anims_Hurt, false );
			messageBar.clearMessages();
			messageBar.addMessage( "Your chav is taking a beating!." );
			Instantiate( prefab_FX_Sad, transform.position + Vector3.up * 3f, Quaternion.identity );
			audio.clip = audio_sparkle;
			audio.Play();
			_takingDamage = 1.0f;
			stat_Anger += stat_modifier_large;
			stat_Bored -= stat_modifier_large;
			stat_Health -= stat_modifier_small;
			if( stat_Health <= 0.05f ) 
			{
				_killTimer = 0.25f;
				_killForce = new Vector3( -25f, 25f, -5f );
				if( !PlayerData.achievement_BEATDOWN )
				{
					PlayerData.achievement_BEATDOWN = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.HoodieDown );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Lightning is ignored while Electrocute is already the current clip. Punch only plays when
	/// some clip has already been made current and it is not Action_Punch.
	/// </summary>
	public void contextButtonEvent( ContextButton.enContextAction contextAction )
	{
		if( contextAction == ContextButton.enContextAction.Lightning )
		{
			if( _currentClip != null && _currentClip.description == "Electrocute" )
				return;
			
			playAnim( "Electrocute", _anims_Hurt, true );
			messageBar.addMessage( "Your chav has been struck by lightning!" );
			if( !PlayerData.achievement_LIGHTNING )
			{
				PlayerData.achievement_LIGHTNING = true;
				rewardPopUp.PopUp( RewardButtonController.enRewardType.Jeans );
				if( evDirtyUI != null )
					evDirtyUI();
			}
		}
		
		if( contextAction == ContextButton.enContextAction.Punch )
		{
			if( _currentClip != null )
			{
				if( _currentClip.description == "Action_Punch" )
					return;
				
				playAnim( "Action_Punch", _anims_Actions, true );
			}
		}
	}
	
	/// <summary>
	/// The first switch always runs, even during a busy action; the second switch of consumable
	/// actions only runs when no action clip is playing.
	/// </summary>
	public void buttonEvent( UIButtonController.enUIButtonAction buttonAction )
	{
		// Outfit cases set the style field and rebuild visibility through DressChav, and the share
		// and restart cases respawn. All of these run whether or not an action clip is busy.
		switch( buttonAction )
		{
		case UIButtonController.enUIButtonAction.EQUIP_HeadA:
			Style_Head = Enums.enChavHead.HeadA;
			DressChav();
			break; 
		case UIButtonController.enUIButtonAction.EQUIP_HeadB:
			Style_Head = Enums.enChavHead.HeadB;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_TrackBottom:
			Style_Legs = Enums.enChavLegs.TrackSuit;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_TrackTop:
			Style_Top = Enums.enChavTop.TrackSuit;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_Jeans:
			Style_Legs = Enums.enChavLegs.Jeans;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_HoodieUP:
			Style_Top = Enums.enChavTop.HoodieUp;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_HoodieDOWN:
			Style_Top = Enums.enChavTop.HoodieDown;
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_Cap:
			// Toggles the cap. The beanie is then always turned off, so at most one hat shows.
			if( !prop_cap.IsEnabled )
				prop_cap.Enable();
			else
				prop_cap.Disable();
			prop_beanie.Disable();
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_Beanie:
			if( !prop_beanie.IsEnabled )
				prop_beanie.Enable();
			else
				prop_beanie.Disable();
			prop_cap.Disable();
			DressChav();
			break;
		case UIButtonController.enUIButtonAction.EQUIP_Bling:
			blingChain = !blingChain;
			DressChav();
			break;
		// The screenshot is taken in a coroutine, so the posted message and the reward are shown
		// before the capture finishes.
		case UIButtonController.enUIButtonAction.FB_SS:
			StartCoroutine("FB_PostPhoto");
			messageBar.addMessage( "Screenshot posted to Facebook.\r\nThank you for helping to promote the game!" );
			if( !PlayerData.achievement_FACEBOOK_SHOT )
			{
				PlayerData.achievement_FACEBOOK_SHOT = true;
				rewardPopUp.PopUp( RewardButtonController.enRewardType.Bling );
				if( evDirtyUI != null )
					evDirtyUI();
			}
			break;
		case UIButtonController.enUIButtonAction.FB_SC:
			// Splits the life span into minutes and seconds by subtracting 60 at a time. Example:
			// 135.7 s gives 135, then minutes 2 and seconds 15, and the score is 135 × 100 =
			// 13500.
			int seconds = (int)_aliveSeconds;
			int minutes = 0;
			while( seconds >= 60 )
			{
				seconds-=60;
				minutes++;
			}
			string sMessage = "I played CHAVAGOTCHI and kept my chav alive for " + minutes + " minutes and " + seconds + " seconds, and got a score of " + ((int)_aliveSeconds * 100).ToString() + "!\r\n\r\nDownload the game to your Android phone or tablet today and join in the fun!";
			FacebookUnityPlugin.PostMessage( sMessage );
			messageBar.addMessage( "Score posted to Facebook.\r\nThank you for helping to promote the game!" );
			if( !PlayerData.achievement_FACEBOOK_SCORE )
			{
				PlayerData.achievement_FACEBOOK_SCORE = true;
				rewardPopUp.PopUp( RewardButtonController.enRewardType.HeadB );
				if( evDirtyUI != null )
					evDirtyUI();
			}
			// Sharing the score also starts a new pet and hides the game-over panel, the same as
			// Restart.
			resetChav();
			gameOverPanel.showPanel = false;
			break;
		case UIButtonController.enUIButtonAction.Restart:
			resetChav();
			gameOverPanel.showPanel = false;
			break;
		}
		
		// Only consumable actions wait for a free action clip. An idle, angry or hurt clip does
		// not count as busy, because animBusy checks isAction.
		if( !animBusy() )
		{
			switch( buttonAction )
			{
			case UIButtonController.enUIButtonAction.Action_Dance:
				// A dead pet ignores actions. This returns from the whole method, but nothing
				// follows the switch here.
				if( _deadTimer > 0f )
					return;
				messageBar.clearMessages();
				messageBar.addMessage( "Your chav is dancing!" );
				playAnim( buttonAction.ToString(), _anims_Actions, true );
				stat_Bored -= stat_modifier_large;
				stat_Anger -= stat_modifier_large;
				Instantiate( prefab_FX_Happy, transform.position + Vector3.up * 3f, Quaternion.identity );
				Instantiate( prefab_FX_Star, transform.position + Vector3.up * 0f, Quaternion.identity );
				audio.clip = audio_sparkle;
				audio.Play();
				break;
			case UIButtonController.enUIButtonAction.Action_Drink:
				if( _deadTimer > 0f )
					return;
				// With no stock the action plays no clip and only shows a message and a warning
				// beep, so no stat changes.
				if( PlayerData.consumable_BEER > 0 )
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav is drinking a beer." );
					playAnim( buttonAction.ToString(), _anims_Actions, true );
					stat_Health += stat_modifier_small;
					stat_Thirst += stat_modifier_large;
					stat_Drunk += stat_modifier_large;
					stat_Smoke -= stat_modifier_small;
					Instantiate( prefab_FX_HealthUp, transform.position + Vector3.up * 1.5f, Quaternion.identity );
					Instantiate( prefab_FX_drunk, transform.position + Vector3.up * 0f, Quaternion.identity );
					audio.clip = audio_sparkle;
					audio.Play();
					// Stock is spent only after a clip has started, and evDirtyUI lets counters
					// refresh.
					PlayerData.consumable_BEER--;
					if( evDirtyUI != null )
						evDirtyUI();
				}
				else
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav has no beers left!\r\nTry mugging a passing pedestrian." );
					audio.clip = audio_badBeep;
					audio.Play();
				}
				break;
			case UIButtonController.enUIButtonAction.Action_Smoke:
				if( _deadTimer > 0f )
					return;
				if( PlayerData.consumable_SMOKES > 0 )
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav is smoking a fag." );
					playAnim( buttonAction.ToString(), _anims_Actions, true );
					stat_Health -= stat_modifier_large;
					stat_Smoke += stat_modifier_large;
					stat_Anger -= stat_modifier_small;
					stat_Hunger -= stat_modifier_small;
					Instantiate( prefab_FX_HealthDown, transform.position + Vector3.up * 1.5f, Quaternion.identity );
					Instantiate( prefab_FX_Happy, transform.position + Vector3.up * 3f, Quaternion.identity );
					audio.clip = audio_sparkle;
					audio.Play();
					PlayerData.consumable_SMOKES--;
					if( evDirtyUI != null )
						evDirtyUI();
				}
				else
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav has no fags left!\r\nTry mugging a passing pedestrian." );
					audio.clip = audio_badBeep;
					audio.Play();
				}
				break;
			case UIButtonController.enUIButtonAction.Action_Eat:
				if( _deadTimer > 0f )
					return;
				if( PlayerData.consumable_BURGER > 0 )
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav is eating a burger." );
					playAnim( buttonAction.ToString(), _anims_Actions, true );
					stat_Health += stat_modifier_small;
					stat_Hunger += stat_modifier_large;
					stat_Thirst -= stat_modifier_small;
					stat_Smoke -= stat_modifier_small;
					stat_Anger -= stat_modifier_small;
					Instantiate( prefab_FX_Happy, transform.position + Vector3.up * 3f, Quaternion.identity );
					Instantiate( prefab_FX_HealthUp, transform.position + Vector3.up * 1.5f, Quaternion.identity );
					audio.clip = audio_sparkle;
					audio.Play();
					PlayerData.consumable_BURGER--;
					if( evDirtyUI != null )
						evDirtyUI();
				}
				else
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav has no food left!\r\nTry mugging a passing pedestrian." );
					audio.clip = audio_badBeep;
					audio.Play();
				}
				break;
			case UIButtonController.enUIButtonAction.Action_PhoneCall:
				if( _deadTimer > 0f )
					return;
				if( PlayerData.consumable_PHONECREDIT > 0 )
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav is chatting to his bruv." );
					playAnim( buttonAction.ToString(), _anims_Actions, true );
					stat_Bored -= stat_modifier_large;
					stat_Anger -= stat_modifier_large;
					Instantiate( prefab_FX_Happy, transform.position + Vector3.up * 3f, Quaternion.identity );
					Instantiate( prefab_FX_Star, transform.position + Vector3.up * 0f, Quaternion.identity );
					audio.clip = audio_sparkle;
					audio.Play();
					PlayerData.consumable_PHONECREDIT--;
					if( evDirtyUI != null )
						evDirtyUI();
				}
				else
				{
					messageBar.clearMessages();
					messageBar.addMessage( "Your chav has no phone credit left!\r\nTry mugging a passing pedestrian." );
					audio.clip = audio_badBeep;
					audio.Play();
				}
				break;
			}
		}
		else
		{
			// Only the actions of the switch above raise the busy message, the others have run;
			// _currentClip is non-null here because animBusy returned true.
			if( buttonAction == UIButtonController.enUIButtonAction.Action_Dance || buttonAction == UIButtonController.enUIButtonAction.Action_Drink ||
			    buttonAction == UIButtonController.enUIButtonAction.Action_Smoke || buttonAction == UIButtonController.enUIButtonAction.Action_Eat ||
			    buttonAction == UIButtonController.enUIButtonAction.Action_PhoneCall )
			{
				messageBar.clearMessages();
				messageBar.addMessage( "Your chav is " + _currentClip.descriptionUser + ", try again in a few seconds." );
			}
		}
	}
	
	/// <summary>
	/// Picks a new background clip once the timer runs out, no hit is in progress and the current
	/// clip has finished. Stat messages are added on each pick, and a drunk pet may throw up.
	/// </summary>
	void updateRandomAnimation()
	{
		// Dead or dying pets get no new clips, so the ragdoll switch is not disturbed.
		if( _deadTimer > 0f || _killTimer > 0f )
			return;
		
		// The timer keeps running down while a clip plays, so a long clip makes the next pick
		// happen on the first frame after it ends.
		_randomAnimTimeOut -= Time.deltaTime * 1f;
		
		if( _randomAnimTimeOut <= 0.0f && _takingDamage <= 0f )
		{
			// Catches a pet whose health reached the floor through decay rather than through a
			// swipe. It gets a zero push, and this happens even when the function returns just
			// below.
			if( stat_Health <= 0.05f )
			{
				_killForce = Vector3.zero;
				_killTimer = 0.25f;
			}
			// A clip that is still playing postpones the pick. Since the timer stays at or below
			// zero, the check repeats every frame until the clip ends, then clears _currentClip.
			if( _currentClip != null )
            {
                if( _currentClip.IsPlaying() == true )
                    return;
                else
                    _currentClip = null;
            }
            
            // Float Random.Range includes both ends, so the next pick comes 5 to 10 seconds later.
            _randomAnimTimeOut = 5.0f + UnityEngine.Random.Range(0f,5f);	

			// Switches the looping base idle on layer 1 between drunk and sober. Clips from the
			// lists play over it.
			if( stat_Drunk >= 0.5f )
			{
				_chav.animation.Play( clip_Idle_Drunk.name );
				if( stat_Drunk >= 0.75f )
					messageBar.addMessage( "Your chav is shit-faced!." );
				else
					messageBar.addMessage( "Your chav is drunk." );
			}
			else
				_chav.animation.Play( clip_Idle_Normal.name );
			
			// Thresholds: at or below 0.25 gives the urgent message, above 0.25 and up to 0.5
			// gives the mild one, and above 0.5 gives none.
			if( stat_Hunger <= 0.25f )
				messageBar.addMessage( "Your chav is starving!" );
			else if( stat_Hunger <= 0.5f )
				messageBar.addMessage( "Your chav is hungry." );
			
			if( stat_Thirst <= 0.25f )
				messageBar.addMessage( "Your chav is dying for a drink!" );
			else if( stat_Thirst <= 0.5f )
				messageBar.addMessage( "Your chav is thirsty." );
			
			if( stat_Smoke <= 0.25f )
				messageBar.addMessage( "Your chav is dying for a fag!" );
			else if( stat_Smoke <= 0.5f )
				messageBar.addMessage( "Your chav wants a fag." );
			
			// The branches are checked in priority order: heavy drunkenness (0.75 or more) first,
			// then anger above 0.5, then boredom above 0.5, then a plain idle.
			if( stat_Drunk >= 0.75f )
			{
				// Throwing up costs health and adds anger, but lowers drunkenness by a large step.
				// Example: drunk 0.8 with a large step of 0.3 drops to 0.5, so the next pick plays
				// an angry, bored or idle clip instead.
				playClip( _anims_Actions[_spewAnimIndex], true );

				stat_Health -= stat_modifier_large;
				stat_Anger += stat_modifier_large;
				stat_Drunk -= stat_modifier_large;
				if( !PlayerData.achievement_THROWUP )
				{
					PlayerData.achievement_THROWUP = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.Cap );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			else if( stat_Anger > 0.5f )
			{
				// Int Random.Range excludes the upper bound, so this picks any index from 0 to
				// Count-1. An empty list would make the indexer throw.
				playClip( _anims_Angry[UnityEngine.Random.Range(0,_anims_Angry.Count)], true );
				messageBar.addMessage( "Your chav is angry!" );
			}
			else if( stat_Bored > 0.5f )
			{
				playClip( _anims_Bored[UnityEngine.Random.Range(0,_anims_Bored.Count)], true );
				messageBar.addMessage( "Your chav is bored." );
			}
			else
				playClip( _anims_Idle[UnityEngine.Random.Range(0,_anims_Idle.Count)], true );
		}
	}
	
	/// <summary>
	/// Plays every clip in the list whose description matches. If nothing matches, nothing plays
	/// and _currentClip is left unchanged.
	/// </summary>
	void playAnim( string actionName, List<Anim> collection, bool makeCurrent )
	{
		foreach( Anim anim in collection )
		{
			if( anim.description == actionName )
				playClip( anim, makeCurrent );
		}
	}
	
	/// <summary>
	/// Without makeCurrent the clip plays but the busy and head-mode checks in Update keep tracking
	/// the previous current clip. The head mode, though, always follows the clip just started.
	/// </summary>
	void playClip( Anim anim, bool makeCurrent )
	{
		if( makeCurrent )
			_currentClip = anim;
		
		anim.Play();
		headController.headMode = anim.headMode;
	}
	
	/// <summary>
	/// True only while the current clip is flagged as an action and still playing. Hurt, idle,
	/// angry and bored clips never block buttons or boredom growth.
	/// </summary>
	public bool animBusy()
	{		
		if( _currentClip != null )
		{
			if( _currentClip.isAction == true && _currentClip.IsPlaying() )
				return true; 
		}
		return false;
	}
	
	void SetupAnimations()
	{
		// Play idle
		_chav.animation.AddClip( clip_Idle_Normal, clip_Idle_Normal.name );
		// Both idles loop on layer 1 so the group clips can play over them. Only the normal idle
		// starts now; updateRandomAnimation switches to the drunk one later.
		_chav.animation[clip_Idle_Normal.name].wrapMode = WrapMode.Loop;
		_chav.animation[clip_Idle_Normal.name].layer = 1;
		_chav.animation.Play( clip_Idle_Normal.name );
		
		// drunk idle
		_chav.animation.AddClip( clip_Idle_Drunk, clip_Idle_Drunk.name );
		_chav.animation[clip_Idle_Drunk.name].wrapMode = WrapMode.Loop;
		_chav.animation[clip_Idle_Drunk.name].layer = 1;
		
		// Each group is looked up by a child name under ANIMS. A missing name would leave that
		// Transform null and fail when ExtractAnimations reads it.
		Transform anims = transform.FindInHierarchy( "ANIMS" );
		Transform idle = anims.transform.FindInHierarchy( "IDLE" );
		Transform angry = anims.transform.FindInHierarchy( "ANGRY" );
		Transform bored = anims.transform.FindInHierarchy( "BORED" );
		Transform action = anims.transform.FindInHierarchy( "ACTIONS" );
		Transform hurt = anims.transform.FindInHierarchy( "HURT" );
		
		// idle		
		ExtractAnimations( ref _anims_Idle, idle );
		
		// angrys		
		ExtractAnimations( ref _anims_Angry, angry );
		
		// bored		
		ExtractAnimations( ref _anims_Bored, bored );
		
		// actions		
		ExtractAnimations( ref _anims_Actions, action );
		
		// hurt		
		ExtractAnimations( ref _anims_Hurt, hurt );
	}
	
	/// <summary>
	/// Because the list is passed by ref, the caller's field itself is replaced. That is why the
	/// identity test against _anims_Actions holds only when this call is filling that field.
	/// </summary>
	void ExtractAnimations( ref List<Anim> anims, Transform t )
	{
		anims = new List<Anim>();
		
		// move animations to list
		Anim[] componentsInChildren = t.GetComponentsInChildren<Anim>();
		for( int i = 0 ; i < componentsInChildren.Length ; i++ )
		{
			// The new list starts empty and gets one entry per component, so i is also the list
			// index. Example: if DrunkSpew is the third component found, _spewAnimIndex becomes 2.
			anims.Add( componentsInChildren[i] );
			// find the right index for spewing
			if( anims == _anims_Actions )
				if( componentsInChildren[i].description == "DrunkSpew" )
					_spewAnimIndex = i;
		}
	}
	
	/// <summary>
	/// Looks up the same eight named meshes on both the live body and the ragdoll, so DressChav can
	/// keep both showing the same outfit. The check only logs an error; the lookups below still run
	/// if _chav is missing.
	/// </summary>
	void SetupSubMeshes() 
	{
		// Check
		if( !_chav )
			Debug.LogError( "Component: chav - NOT SET" );
		
		// Live-body meshes: two heads, two leg styles, three tops and the chain.
		_head_01 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_head").GetComponent(typeof(SkinnedMeshRenderer));
		_head_02 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_Head2").GetComponent(typeof(SkinnedMeshRenderer));
		_legs_01 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_legs").GetComponent(typeof(SkinnedMeshRenderer));
		_legs_02 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_jeans").GetComponent(typeof(SkinnedMeshRenderer));
		_tops_01 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_torso").GetComponent(typeof(SkinnedMeshRenderer));
		_tops_02 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_hoodie_up").GetComponent(typeof(SkinnedMeshRenderer));
		_tops_03 		= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("chav_hoodie_down").GetComponent(typeof(SkinnedMeshRenderer));
		_bling 			= (SkinnedMeshRenderer)_chav.transform.FindInHierarchy("Bling_2").GetComponent(typeof(SkinnedMeshRenderer));
		// Ragdoll meshes with the same names, read from _ragDoll, which Start must set first.
		_rag_head_01 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_head").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_head_02 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_Head2").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_legs_01 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_legs").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_legs_02 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_jeans").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_tops_01 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_torso").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_tops_02 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_hoodie_up").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_tops_03 	= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("chav_hoodie_down").GetComponent(typeof(SkinnedMeshRenderer));
		_rag_bling 		= (SkinnedMeshRenderer)_ragDoll.transform.FindInHierarchy("Bling_2").GetComponent(typeof(SkinnedMeshRenderer));
	}
	
	/// <summary>
	/// Each group shows only the mesh whose style matches, so a style value matching none of the
	/// comparisons leaves that part of the body hidden. The live body and the ragdoll are set
	/// together, so the swap at death keeps the same look.
	/// </summary>
	void DressChav()
	{
		_head_01.enabled 		= ( Style_Head == Enums.enChavHead.HeadA );
		_head_02.enabled 		= ( Style_Head == Enums.enChavHead.HeadB );
		_legs_01.enabled 		= ( Style_Legs == Enums.enChavLegs.TrackSuit );
		_legs_02.enabled 		= ( Style_Legs == Enums.enChavLegs.Jeans );
		_tops_01.enabled 		= ( Style_Top == Enums.enChavTop.TrackSuit );
		_tops_02.enabled 		= ( Style_Top == Enums.enChavTop.HoodieUp );
		_tops_03.enabled 		= ( Style_Top == Enums.enChavTop.HoodieDown );
		_bling.enabled 			= blingChain;
		_rag_head_01.enabled 	= ( Style_Head == Enums.enChavHead.HeadA );
		_rag_head_02.enabled 	= ( Style_Head == Enums.enChavHead.HeadB );
		_rag_legs_01.enabled 	= ( Style_Legs == Enums.enChavLegs.TrackSuit );
		_rag_legs_02.enabled 	= ( Style_Legs == Enums.enChavLegs.Jeans );
		_rag_tops_01.enabled 	= ( Style_Top == Enums.enChavTop.TrackSuit );
		_rag_tops_02.enabled 	= ( Style_Top == Enums.enChavTop.HoodieUp );
		_rag_tops_03.enabled 	= ( Style_Top == Enums.enChavTop.HoodieDown );
		_rag_bling.enabled 		= blingChain;
	}
	
	/// <summary>
	/// Does nothing if a death is already pending or has already happened. Otherwise it drops
	/// health to zero and lets the ragdoll fall with no push.
	/// </summary>
	public void killChav()
	{
		if( _deadTimer > 0f || _killTimer > 0f )
			return;
		
		stat_Health = 0.0f;
		_killTimer = 0.25f;
		_killForce = Vector3.zero;
	}

	/// <summary>
	/// A punch only counts when the current pedestrian stands within one unit of the pet along x.
	/// Otherwise it shows a miss message.
	/// </summary>
	public void mugPed()
	{
		if( _deadTimer > 0f || _killTimer > 0f )
			return;

		if( pedManager != null && pedManager.currentPed != null )
		{
			// check ped pos is in line with chav
			if( pedManager.currentPed.transform.position.x >= -1f && pedManager.currentPed.transform.position.x <= 1f )
			{
				// play punch sound
				audio.clip = audio_punch;
				audio.Play();
				// flag the ped that he is being hit
				PedController pc = (PedController)pedManager.currentPed.GetComponent(typeof(PedController)); 
				// The pedestrian is told it is being hit before blood and hit props spawn on it.
				pc.getMugged();
				// spawn fadeaway props on the ped
				ped_blood.Spawn();
				ped_hit.Spawn();

				string sResult = string.Empty;
		
				// Picks one of four loot kinds (0 to 3). Any stock at zero then overrides the
				// pick, and the later checks win. Example: with no smokes and no food, the result
				// is 3 (food).
				int iResult = UnityEngine.Random.Range(0,4);
				
				if( PlayerData.consumable_SMOKES == 0 )
					iResult = 0;
				if( PlayerData.consumable_BEER == 0 )
					iResult = 1;
				if( PlayerData.consumable_PHONECREDIT == 0 )
					iResult = 2;
				if( PlayerData.consumable_BURGER == 0 )
					iResult = 3;
				
				// Stock gains come from int ranges that exclude the top: smokes 1–9, beers 1–5,
				// credit 1–4, food 1–4.
				switch( iResult )
				{
				case 0: 
					sResult = "You got some smokes!";
					Instantiate( prefab_FX_GetSmokes, new Vector3(0,2,0), prefab_FX_GetSmokes.transform.rotation );
					PlayerData.consumable_SMOKES += UnityEngine.Random.Range( 1, 10 );
					if( evDirtyUI != null )
						evDirtyUI();
					break;
				case 1: 
					sResult = "You got some beers!";
					Instantiate( prefab_FX_GetBeers, new Vector3(0,2,0), prefab_FX_GetSmokes.transform.rotation );
					PlayerData.consumable_BEER += UnityEngine.Random.Range( 1, 6 );
					if( evDirtyUI != null )
						evDirtyUI();
					break;
				case 2:
					sResult = "You got some phone credit!";
					Instantiate( prefab_FX_GetPhoneCredit, new Vector3(0,2,0), prefab_FX_GetSmokes.transform.rotation );
					PlayerData.consumable_PHONECREDIT += UnityEngine.Random.Range( 1, 5 );
					if( evDirtyUI != null )
						evDirtyUI();
					break;
				case 3:
					sResult = "You got some food!";
					Instantiate( prefab_FX_GetFood, new Vector3(0,2,0), prefab_FX_GetSmokes.transform.rotation );
					PlayerData.consumable_BURGER += UnityEngine.Random.Range( 1, 5 );
					if( evDirtyUI != null )
						evDirtyUI();
					break;
				}
				
				messageBar.clearMessages();
				messageBar.addMessage( "Your chav has mugged a pedestrian!\r\n" + sResult );
				if( !PlayerData.achievement_PUNCHPED )
				{
					PlayerData.achievement_PUNCHPED = true;
					rewardPopUp.PopUp( RewardButtonController.enRewardType.HoodieUp );
					if( evDirtyUI != null )
						evDirtyUI();
				}
			}
			else
				messageBar.addMessage( "Your chav is punching fresh air.\r\nWhat a fucking hero." );
		}
	}
	
	/// <summary>
	/// Per-frame stat simulation. The kill timer leads to death and the ragdoll, the dead timer
	/// leads to the game-over panel, the stats drift, everything is clamped, and a check looks for
	/// throwing up near a pedestrian.
	/// </summary>
	void updateState()
	{
		// The frame where this counts through zero runs the death once: it starts the dead timer,
		// shows the message, swaps in the ragdoll and plays the death sound.
		if( _killTimer > 0f )
		{
			_killTimer -= Time.deltaTime;
			if( _killTimer <= 0f )
			{
				_deadTimer = 5f;
				messageBar.clearMessages();
				messageBar.addMessage( "Your chav has died!" );
				DoRagDoll();
				audio.clip = audio_Die;
				audio.Play();
			}
		}
		
		// The panel appears once _deadTimer goes from above 1 to 1 or below, about 4 seconds after
		// death.
		if( _deadTimer > 1f )
		{
			_deadTimer -= Time.deltaTime;
			if( _deadTimer <= 1f )
			{
				gameOverPanel.showPanel = true;
				if( evDirtyUI != null )
					evDirtyUI();
			}
		}
		
		// Each frame a stat falls by up to tiny × frame time, with a fresh random factor in the
		// range 0 to 1, so on average by about half of tiny per second.
		stat_Hunger -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );
		stat_Thirst -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );
		stat_Smoke -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );
		stat_Anger -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );
		stat_Drunk -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );

		// Boredom only rises while no action clip is playing.
		if( !animBusy() )
			stat_Bored += Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny );
		
		// Health only drains while hunger or thirst is at 0.25 or below, so well-fed pets never
		// die from decay.
		if( stat_Hunger <= 0.25f || stat_Thirst <= 0.25f )
			stat_Health -= Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny ) * 1.0f;
		
		// Craving a smoke or being drunk (0.5 or more) raises anger at up to twice the usual rate.
		if( stat_Smoke <= 0.25f || stat_Drunk >= 0.5f )
			stat_Anger += Time.deltaTime * UnityEngine.Random.Range( 0f, stat_modifier_tiny ) * 2.0f;
		
		// clamp
		stat_Health = Mathf.Clamp( stat_Health, 0.05f, 1f );
		// The 0.05 floor means a stat reset to 0 reads 0.05 after the next frame, and health can
		// only reach the 0.05 death threshold through this floor.
		stat_Hunger = Mathf.Clamp( stat_Hunger, 0.05f, 1f );
		stat_Thirst = Mathf.Clamp( stat_Thirst, 0.05f, 1f );
		stat_Smoke = Mathf.Clamp( stat_Smoke, 0.05f, 1f );
		stat_Anger = Mathf.Clamp( stat_Anger, 0.05f, 1f );
		stat_Drunk = Mathf.Clamp( stat_Drunk, 0.05f, 1f );
		stat_Bored = Mathf.Clamp( stat_Bored, 0.05f, 1f );
		
		// if chav is puking (faster test)
		if( _anims_Actions[_spewAnimIndex].IsPlaying() )
		{
			// The same ±1 x-range test that mugging uses decides whether the pet threw up on the
			// pedestrian.
			if( pedManager != null && pedManager.currentPed != null )
			{
				// check ped pos is in line with chav
				if( pedManager.currentPed.transform.position.x >= -1f && pedManager.currentPed.transform.position.x <= 1f )
				{
					if( !PlayerData.achievement_THROWUP_ONPED )
					{
						PlayerData.achievement_THROWUP_ONPED = true;
						rewardPopUp.PopUp( RewardButtonController.enRewardType.Beanie );
						if( evDirtyUI != null )
							evDirtyUI();
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses where the head looks. A pedestrian within 5 units is watched, and within 2.1 units a
	/// walking one turns on the fight button. Otherwise the head looks at the camera.
	/// </summary>
	void updateHeadLook()
	{
		if( _deadTimer > 0f || _killTimer > 0f )
			return;
		
		if( pedManager != null )
		{
			// chav landscape
			if( pedManager.currentPed != null )
			{
				// The distance is measured from the live body, which DoRagDoll moves away at
				// death; the early return above already skips this while dying or dead.
				if( Vector3.Distance( pedManager.currentPed.transform.position, _chav.transform.position ) < 5f )
				{
					// chase the ped
					_chavHC.target = pedManager.currentPed;
					_chavHC.LookOffset = new Vector3( 0f, -3f, 0f );
					// The pedestrian's state lowers the look offset from -3 to -1 while it is
					// being hit, and offers a fight only while it is walking and no action clip is
					// busy.
					PedController pc = (PedController)pedManager.currentPed.GetComponent(typeof(PedController));
					if( pc.pedState == PedController.enPedState.beingHit )
						_chavHC.LookOffset = new Vector3( 0f, -1f, 0f );
					// ping the context button to ask if we want to hit him
					if( Vector3.Distance( pedManager.currentPed.transform.position, _chav.transform.position ) < 2.1f
					   && pc.pedState == PedController.enPedState.walking
					   && !animBusy() )
						contextButtonFighting.Activate();
				}
				else
				{
					// chase the camera
					_chavHC.target = mainCamera.gameObject;
					_chavHC.LookOffset = Vector3.zero;
				}
			}
			else
			{		
				// chase the camera
				_chavHC.target = mainCamera.gameObject;
				_chavHC.LookOffset = Vector3.zero;
			}
		}
	}
	
	/// <summary>
	/// Starts a new pet: effect and sound, a new start time, the bones synced back from the
	/// ragdoll, the body at its spot, fresh stats, and both death timers cleared.
	/// </summary>
	void resetChav()
	{
		Instantiate( prefab_FX_Respawn, transform.position + Vector3.up * -1f, Quaternion.identity );
		audio.clip = audio_sparkle;
		audio.Play();
		messageBar.addMessage( "Another day, another chav!" );
		// Restarting the clock here is what makes _aliveSeconds measure only this pet's life.
		_tsChavStarted = System.DateTime.Now;
		// make sure ragdoll and chav are back in sync
		CopyBoneTransforms( _chav.transform, _ragDoll.transform );
		// chav back to 0
		_chav.transform.position = new Vector3( 0f, 0f, -1f );
		// Zeros become 0.05 on the next clamp. Health starts full.
		stat_Anger = 0f;
		stat_Bored = 0f;
		stat_Drunk = 0f;
		stat_Health = 1f;
		// Hunger, smoke and thirst start at random values from 0.5 to 1, so no starvation or
		// craving messages show at first.
		stat_Hunger = 0.5f + UnityEngine.Random.Range( 0f, 0.5f );
		stat_Smoke = 0.5f + UnityEngine.Random.Range( 0f, 0.5f );
		stat_Thirst = 0.5f + UnityEngine.Random.Range( 0f, 0.5f );
		// Clearing both timers reopens actions, touches, head look and random clips.
		_killTimer = 0f;
		_deadTimer = 0f;
	}
	
	/// <summary>
	/// Stops all action clips, tells props to go, then syncs the bones and moves the live body off
	/// to the side, so the ragdoll appears where the pet stood. The push goes onto the ragdoll
	/// hips, and the life span is recorded.
	/// </summary>
	void DoRagDoll()
	{
		// stop all anims
		foreach( Anim anim in _anims_Actions )
			anim.Stop();
		
		// Static event, so every listening prop clears itself before the ragdoll takes over.
		if( evDestroyProps != null )
			evDestroyProps();
		
		Debug.Log( _killForce.ToString() );
		
		// make sure ragdoll and chav are back in sync
		CopyBoneTransforms( _chav.transform, _ragDoll.transform );
		// chav offscreen
		_chav.transform.position = new Vector3( 8f, 0f, -1f );
		// apply the force to the ragdoll
		_ragDoll.transform.Find( "mixamorig:Hips" ).rigidbody.AddForce( _killForce, ForceMode.VelocityChange );
		// Calculate length of time we were alive
		_tsChavDied	= System.DateTime.Now;
		// Example: started at 10:00:00 and died at 10:02:15.7, which gives a span of 135.7
		// seconds.
		System.TimeSpan tsSpan = _tsChavDied - _tsChavStarted;
		// Read by the score message in buttonEvent; it keeps the last recorded death until the
		// next one.
		_aliveSeconds = (float)tsSpan.TotalSeconds;
		Debug.Log( "Chav survived for " + tsSpan.TotalSeconds + " seconds." );
	}
	
	/// <summary>
	/// Walks every transform under the original and copies its world position and rotation onto the
	/// ragdoll transform with the same name. Bones without a match are skipped.
	/// </summary>
	void CopyBoneTransforms( Transform original, Transform target )
	{
		// Searches the whole target tree for each bone, depth first, so the first match by name
		// wins if names repeat.
		Transform bone = SearchHierarchyForBone( target, original.name );
		if( bone != null )
		{
			bone.position = original.position;
			bone.rotation = original.rotation;
		}
		
		// Recursing into children keeps the target root unchanged, so every bone is looked up from
		// the top again.
		foreach( Transform child in original )
			CopyBoneTransforms( child, target );
	}
	
	/// <summary>
	/// Depth-first name search that returns the current node first, then the first hit found among
	/// the children in order, or null when nothing matches.
	/// </summary>
	public Transform SearchHierarchyForBone( Transform current, string name )
    {
        if( current.name == name )
            return current;
        
        for( int i = 0 ; i < current.GetChildCount() ; i++ )
        {
            Transform found = SearchHierarchyForBone( current.GetChild( i ), name );
            if( found != null )
                return found;
        }
        
        return null;
    }

	/// <summary>
	/// Captures the full screen as RGB24, waits a frame, encodes it as PNG and hands the bytes to
	/// the plugin.
	/// </summary>
	IEnumerator FB_PostPhoto() 
	{
    	// ReadPixels copies from the render target active at the time of the call into the
    	// texture's CPU copy.
    	Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    	tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		// Waits a frame before Apply and encoding. EncodeToPNG reads the CPU pixel data that
		// ReadPixels already filled.
		yield return null;
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		// The texture is destroyed once its bytes are encoded, because each post creates a new
		// screen-sized texture.
		Destroy(tex);
		FacebookUnityPlugin.PostPhoto(bytes);
	}
}
