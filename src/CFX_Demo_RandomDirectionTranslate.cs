/*
 * Moves its object each frame along a direction fixed at Start, optionally adding gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    private Vector3 dir;
    public float speed = 30f;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity = false;


    void Start()
    {
        dir = (new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f))).normalized;
        // Scale keeps per-axis parts, so with axis forward, (0.6,0,0.8) becomes (0,0,0.8).
        dir.Scale(axis);
        dir += baseDir;
    }


    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity) transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
