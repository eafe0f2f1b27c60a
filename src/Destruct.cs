using UnityEngine;

/// <summary>
/// Destroys its GameObject once more than _destroyAfterSeconds have passed since its first update.
/// </summary>
public class Destruct : MonoBehaviour
{
	
	public float _destroyAfterSeconds = 5.0f;
	private float _timer;
	// Use this for initialization
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		_timer += Time.deltaTime;
		if (_timer > _destroyAfterSeconds)
		{
			Destroy(gameObject);
		}
	}
}
