using UnityEngine;

/// <summary>
/// Wardrobe camera: each frame moves a step toward the target's position and rotation.
/// </summary>
public class smooth_move : MonoBehaviour
{
    public Transform target;
    public float predkosc = 5f;

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, target.position, predkosc * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, predkosc * Time.deltaTime);
    }
}
