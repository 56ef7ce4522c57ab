using UnityEngine;

public class CPingPong : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Scale swings between 0 and 0.8 with a period of 1.6 seconds; speed has no effect here.
        transform.localScale = Vector3.one * Mathf.PingPong(Time.time, 0.8f);
    }
}
