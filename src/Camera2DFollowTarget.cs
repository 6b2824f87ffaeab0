/*
 * Moves this object toward its target's position plus Offset each frame, either snapping or easing
 * with a lerp. SetTarget jumps straight to the new target, so a switch does not ease in.
 */
using UnityEngine;

public class Camera2DFollowTarget : MonoBehaviour
{
    public Transform Target;

    public float Smooth = 2;
    public Vector3 Offset;
    public bool IsSmooth = true;

    public bool LockX;

    Vector3 tg;
    public void SetTarget(Transform pTarget)
    {
        Target = pTarget;
        if (Target != null)
        { 
            this.transform.position = Target.position + Offset; 
        }
    }

    void Update()
    {
        if (Target == null)
            return;

        // With LockX the current x is kept, so only y and z follow the target.
        tg = new Vector3(LockX ? transform.position.x : Target.position.x, Target.position.y, Target.position.z) + Offset;
        if (IsSmooth)
        {
            transform.position = Vector3.Lerp(transform.position, tg, Time.deltaTime * Smooth);
        }
        else
        {
            transform.position = tg;
        }
    }
}
