/*
 * Copies the target's y into this object's position every frame, keeping its own x and z.
 */
using UnityEngine;

public class WallFollow : MonoBehaviour
{
    public Transform Traget;
    void Update()
    {
        if (Traget == null)
            return;

        this.transform.position = new Vector3(transform.position.x, Traget.position.y, transform.position.z);
    }
}
