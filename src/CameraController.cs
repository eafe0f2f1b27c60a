/*
 * Keeps the camera drifting randomly around its start position while it looks at a point that
 * wobbles near two units above the chav_mixamo object.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Vector3 _originPos;
    private Vector3 _targetPos;
    private Vector3 _lookAtPos;
    private Vector3 _lookAtPosReal;
    private Vector3 _lookAtPosTarget;


    // Start is called before the first frame update
    void Start()
    {
        _originPos = transform.position;
        _targetPos = transform.position;
        _lookAtPos = GameObject.Find("chav_mixamo").transform.position + Vector3.up * 2;
        _lookAtPosReal = _lookAtPos;
        _lookAtPosTarget = _lookAtPos;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * 0.5f);
        _lookAtPosReal = Vector3.Lerp(_lookAtPosReal, _lookAtPosTarget, Time.deltaTime * 0.5f);

        // A new drift target, offset -2..3 in x, ±1.5 in y and ±2 in z from the start, is picked
        // only once the camera has nearly arrived.
        if (Vector3.Distance(_targetPos, transform.position) < 0.1f)
        {
            _targetPos = new Vector3(_originPos.x + Random.Range(-2f, 3f), _originPos.y + Random.Range(-1.5f, 1.5f), _originPos.z + Random.Range(-2f, 2f));
        }

        // This roughly 10 percent chance is rolled every frame, so higher frame rates change the
        // look target more often.
        if (Random.Range(0f, 1f) > 0.9f)
        {
            _lookAtPosTarget = new Vector3(_lookAtPos.x + Random.Range(-0.75f, 0.75f), _lookAtPos.y + Random.Range(-0.75f, 0.75f), _lookAtPos.z + Random.Range(-0.75f, 0.75f));
        }

        transform.LookAt(_lookAtPosReal);
    }
}
