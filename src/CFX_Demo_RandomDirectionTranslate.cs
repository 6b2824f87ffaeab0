/*
 * Picks a direction once at Start, then moves the object along it in self space at speed units per
 * second, optionally adding gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30.0f;

    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;

    public bool gravity = false;

    private Vector3 dir;

    private void Start()
    {
        // The random triple is normalized, then scaled per component by axis, so the default keeps
        // only z; adding baseDir does not renormalize.
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    private void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
