/*
 * Moves the bus forward each frame at an eased speed, slows it near x -5, waits five seconds, then
 * speeds back up, and wraps it to x -100 after x 100; one mode field drives this cycle.
 */
using UnityEngine;

public class BusController : MonoBehaviour
{
    private enum enBusMode
    {
        approachStop,
        stopping,
        leaveStop,
    }


    public float driveSpeed = 1.75f;

    private float _realSpeed;
    private enBusMode _busMode;
    private float _stopTime;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * _realSpeed);

        if (transform.position.x > 100f)
        {
            transform.position = new Vector3(-100, 0, -8);
            _busMode = enBusMode.approachStop;
        }

        // Only approachStop leads to stopping, so after leaving the stop the bus won't stop again
        // until it wraps.
        if (_busMode == enBusMode.approachStop && transform.position.x > -5)
        {
            _busMode = enBusMode.stopping;
            _stopTime = 0;
        }

        if (_busMode == enBusMode.approachStop)
        {
            _realSpeed = Mathf.Lerp(_realSpeed, driveSpeed, Time.deltaTime);
        }

        if (_busMode == enBusMode.stopping)
        {
            // Lerp by deltaTime never quite reaches zero, so the bus still creeps slightly while
            // stopped.
            _realSpeed = Mathf.Lerp(_realSpeed, 0, Time.deltaTime);
            _stopTime += Time.deltaTime;
            if (_stopTime > 5)
            {
                _busMode = enBusMode.leaveStop;
            }
        }

        if (_busMode == enBusMode.leaveStop)
        {
            _realSpeed = Mathf.Lerp(_realSpeed, driveSpeed, Time.deltaTime);
        }
    }
}
