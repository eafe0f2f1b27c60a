using UnityEngine;

/// <summary>
/// Moves a passer-by forward from its spawn point. It is removed once it is more than
/// maxWalkDistance from that point, or 15 seconds after being hit.
/// </summary>
public class PedController : MonoBehaviour
{
	public enum enPedState
	{
		walking,
		beingHit,
		runningAway
	};
	
	public float maxWalkDistance = 24.0f;
	public float walkSpeed = 1.75f;
	
	public enPedState pedState
	{
		get{return _pedState;}
	}
	
	private Vector3 _origPos;
	private Animation _animation;
	private enPedState _pedState;
	
	/// <summary>
	/// Seconds spent in beingHit. From 10 seconds the body sinks at 0.25 units per second, and at
	/// 15 seconds it is removed.
	/// </summary>
	private float _dieTimeOut = 0.0f;
	
	// Use this for initialization
	void Start ()
	{
		// cache our original position
		_origPos = transform.position;
		
		// The three die clips below must exist on this Animation.
		_animation = (Animation)GetComponentInChildren(typeof(Animation));
		
		// disable animation looping
		_animation["Zomb_Die1"].wrapMode = WrapMode.Once;
		_animation["Zomb_Die2"].wrapMode = WrapMode.Once;
		_animation["Zomb_Die3"].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// are we walking normally?
		if (_pedState == enPedState.walking)
			transform.Translate(Vector3.forward * Time.deltaTime * walkSpeed);
		
		// are we being hit?
		if (_pedState == enPedState.beingHit)
			_dieTimeOut += Time.deltaTime;
		
		// have we been hit for a few seconds?
		if (_dieTimeOut >= 10.0f)
			transform.Translate(Vector3.down * Time.deltaTime * 0.25f);
		
		// are we far far away? have we been on the floor for 5 secs?
		if (Vector3.Distance(transform.position, _origPos) > maxWalkDistance || _dieTimeOut >= 15.0f)
		{
			DestroyImmediate(gameObject);
		}
	}
	
	public void getMugged()
	{
		// look at the chav!
		transform.rotation = Quaternion.Euler(0.0f, 180.0f, .0f);
		
		// state change
		_pedState = enPedState.beingHit;
		
		// play our animation!
		_animation.Play("Zomb_Die1", PlayMode.StopAll);
		
		// stop looking at the chav!
		HeadController _head = (HeadController)GetComponent(typeof(HeadController));
		// Needs a HeadController on this same object, not on a child.
		_head.headMode = HeadController.enHeadControllerMode.DISABLED;
	}
}
