using UnityEngine;

public class CPingPong : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Scale swings between 0 and 0.8, with a period of 1.6 seconds at speed 1.
        transform.localScale = Vector3.one * Mathf.PingPong(Time.time * speed, 0.8f);
    }
}
