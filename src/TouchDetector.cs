using UnityEngine;

/// <summary>
/// Turns a press, drag and release (a touch, or the mouse) into one swipe event.
/// </summary>
public class TouchDetector : MonoBehaviour
{
	public enum enTouchType
	{
		SwipeUp,
		SwipeDown,
		SwipeLeft,
		SwipeRight
	}
	
	// events
	public delegate void deTouchEvent( enTouchType touchType );
	public static event deTouchEvent evTouchEvent;
	
	/// <summary>
	/// Screen pixels the drag must cover before it counts as a swipe; a shorter tap raises nothing.
	/// </summary>
	public float swipeDistance = 50f;
	
	private Vector3 _pressPosition;
	private bool _tracking;
	
	void Update()
	{
		if( Input.GetMouseButtonDown( 0 ) )
		{
			_pressPosition = Input.mousePosition;
			_tracking = true;
		}
		else if( _tracking && Input.GetMouseButton( 0 ) )
		{
			Vector3 drag = Input.mousePosition - _pressPosition;
			// One swipe per press, in the drag's dominant direction; screen y grows upwards.
			if( drag.magnitude >= swipeDistance )
			{
				_tracking = false;
				enTouchType touchType;
				if( Mathf.Abs( drag.x ) > Mathf.Abs( drag.y ) )
					touchType = drag.x > 0f ? enTouchType.SwipeRight : enTouchType.SwipeLeft;
				else
					touchType = drag.y > 0f ? enTouchType.SwipeUp : enTouchType.SwipeDown;
				
				if( evTouchEvent != null )
					evTouchEvent( touchType );
			}
		}
		
		if( Input.GetMouseButtonUp( 0 ) )
			_tracking = false;
	}
}
