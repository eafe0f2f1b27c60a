using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps at most one passer-by alive at a time.
/// </summary>
public class PedManager : MonoBehaviour
{
	public GameObject currentPed
	{
		get{return _currentPed;}
	}
	public List<GameObject> prefab_peds; 
	
	private GameObject _currentPed;
	private GameObject _chav;
	// Use this for initialization
	void Start ()
	{
		_chav = GameObject.Find("chav_mixamo");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each frame with no passer-by there is a 0.1% chance of a spawn, so the wait depends on
		// the frame rate.
		if (_currentPed == null && Random.Range(0.0f, 1.0f) > 0.999f)
		{
			// spawn a ped
			_currentPed = (GameObject) Instantiate(prefab_peds[Random.Range(0, prefab_peds.Count)]);
			
			// set it's target for our chav...
			HeadController _headController = (HeadController)_currentPed.GetComponentInChildren(typeof(HeadController));
			PedController _pedController = (PedController)_currentPed.GetComponentInChildren(typeof(PedController));
			
			_headController.target = _chav;
			
			// 50% chance of walking in from either direction..
			if (Random.Range(0.0f, 1.0f) < 0.5f)
			{
				// Spawns half the walk distance out, e.g. x = 12 for 24, so it crosses the centre
				// before it is removed.
				_currentPed.transform.position = new Vector3(_pedController.maxWalkDistance / 2.0f, 0.0f, transform.position.z);
			}
			else
			{
				_currentPed.transform.position = new Vector3(-_pedController.maxWalkDistance / 2.0f, 0.0f, transform.position.z);
				// Turns to face +x so it walks back across. The other side keeps the prefab's
				// rotation.
				_currentPed.transform.rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
			}
		}
	}
}
