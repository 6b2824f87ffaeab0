/*
 * On Start, sets a random local rotation on the axes that rotation selects; each frame it then
 * moves the object along axis in its own space at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed = 30.0f;

    public Vector3 rotation = Vector3.forward;
    public Vector3 axis = Vector3.forward;

    public bool gravity = false;

    private Vector3 dir;

    private void Start()
    {
        dir = new Vector3(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    private void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }   
}
