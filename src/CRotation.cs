/*
 * Spins this object each frame by direction times speed, in degrees per second, around its local
 * axes.
 */
using UnityEngine;

public class CRotation : MonoBehaviour
{
    public float speed;
    public Vector3 direction;

    private void Update()
    {
        transform.Rotate( direction * speed * Time.deltaTime );
    }
}
