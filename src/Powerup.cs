/*
 * Spins the powerup, grows it toward full scale between 0.5 and 1 seconds, shrinks it after 3
 * seconds, and destroys its parent object at 5 seconds.
 */
using UnityEngine;

public class Powerup : MonoBehaviour
{
    private float _timer;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        _timer += Time.deltaTime;

        if (_timer < 1 && _timer > 0.5f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 2.5f);
        }

        // Between 1 and 3 seconds the scale is left unchanged.
        if (_timer > 3f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * 2.5f);
        }

        transform.RotateAround(Vector3.up, Time.deltaTime * 1f);

        if (_timer >= 5f)
        {
            GameObject.Destroy(this.transform.parent.gameObject);
        }
    }
}
