// Replacement for SmoothFollow of Unity's Standard Assets: keeps its object distance behind and
// height above the target, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
