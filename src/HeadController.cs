using UnityEngine;

/// <summary>
/// Turns a head bone toward a target after the animation has posed it each frame. The scene gives
/// the head bone.
/// </summary>
public class HeadController : MonoBehaviour
{
	public enum enHeadControllerMode
	{
		Distance,
		DISABLED
	}
	public enHeadControllerMode headMode;
	
	public GameObject target;
	public Vector3 LookOffset;
	public Transform headBone;
	
	/// <summary>
	/// In Distance mode the head looks at the target's position moved by LookOffset. DISABLED
	/// leaves the head to the animation, and with no target there is nothing to turn to.
	/// </summary>
	void LateUpdate()
	{
		if (headMode != enHeadControllerMode.Distance || target == null)
			return;
		
		headBone.LookAt(target.transform.position + LookOffset);
	}
}
