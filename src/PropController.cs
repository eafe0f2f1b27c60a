using UnityEngine;


/// <summary>
/// Attaches a prefab instance to a named bone of the character. One instance is reused across
/// Enable and Disable unless DestroyOnDisable is set.
/// </summary>
public class PropController : MonoBehaviour
{
	
	public GameObject prefab;
	public Vector3 localPosition;
	public Vector3 localRotation;
	public Enums.enChavBone bone;
	public bool EnableOnWake;
	public bool DestroyOnDisable;
	
	public KeyCode DebugToggle;
	
	public bool ReceiveDestroyNotifications;
	
	private GameObject _chav;
	private GameObject _chavRag;
	
	private GameObject _prop;
	private GameObject _propRag;
	
	private bool _enabled;
	
	public bool IsEnabled { get { return _enabled; } }
	
	// Use this for initialization
	void Start ()
	{
		// Disables this prop on ChavController's destroy broadcast, but only when
		// ReceiveDestroyNotifications is set.
		ChavController.evDestroyProps += new ChavController.deDestroyProps(notificationHandler);
		// Found by name; if no object has this name, _chav is null and Enable throws.
		_chav = GameObject.Find("chav_mixamo");
		_chavRag = GameObject.Find("chav_rag");
		if (EnableOnWake)
			Enable();
	}

	void OnDestroy ()
	{
		ChavController.evDestroyProps -= new ChavController.deDestroyProps(notificationHandler);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// debug
		if (Input.GetKeyDown(DebugToggle))
		{
			if (!_enabled)
				Enable();
			else
				Disable();
		}
	}
	
	public void Spawn()
	{
		
		// convert our enum to a bone name format
		string boneName = bone.ToBoneName();
		
		// search our model for the location...
		Transform location = SearchHierarchyForBone(_chav.transform, boneName);

		// ROOTPOS names no bone, so the character root is used instead.
		if (bone == Enums.enChavBone.ROOTPOS)
			location = _chav.transform;
		
		GameObject newProp = (GameObject)Instantiate(prefab);
		// Parenting first makes the offsets relative to the bone. Unparenting afterwards leaves
		// the copy in place, untracked and not following the bone.
		newProp.transform.parent = location;
		newProp.transform.localPosition = localPosition;
		newProp.transform.localRotation = Quaternion.Euler(localRotation);
		newProp.transform.parent = null;
	}

	public void Enable()
	{
		// convert our enum to a bone name format
		string boneName = bone.ToBoneName();
		
		// search our model for the location...
		Transform location = SearchHierarchyForBone(_chav.transform, boneName);

		if (bone == Enums.enChavBone.ROOTPOS)
			location = _chav.transform;

		// Offsets apply only when the instance is created, so later edits don't move an existing
		// prop.
		if (_prop == null)
		{
			_prop = (GameObject)Instantiate(prefab);
			_prop.transform.parent = location;
			_prop.transform.localPosition = localPosition;
			_prop.transform.localRotation = Quaternion.Euler(localRotation);
		}

		_prop.SetActiveRecursively(true);
		
		_enabled = true;
	}

	public void Disable()
	{
		// switch off our current prop
		if (_prop != null)
		{
			_prop.SetActiveRecursively(false);
		}

		// if set to destroy, then find our prop and destroy it
		if (DestroyOnDisable)
		{
			// destroy the currenprop
			Destroy(_prop);
			// Clearing the reference makes the next Enable create a fresh instance.
			_prop = null;
		}


		_enabled = false;
	}

	/// <summary>
	/// Same depth-first search as FindInHierarchy.
	/// </summary>
	public Transform SearchHierarchyForBone(Transform current, string name)
	{
		// check this node 1st?
		if (current.name == name)
			return current;
		
		// search any our children
		for (int i = 0; i < current.GetChildCount(); i++)
		{
			Transform t = SearchHierarchyForBone(current.GetChild(i), name);
			if (t != null)
				return t;
		}

		return null;
	}
	
	public void notificationHandler()
	{
		if (ReceiveDestroyNotifications)
			Disable();
	}
}
