using UnityEngine;

public class cloudMove : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;
        pos.x += speed;
        // Clouds wrap from x 12 to -12, so with a positive speed they loop forever; speed is per
        // frame, not per second.
        if(pos.x > 12)
        {
            pos.x = -12;
        }
        transform.position = pos;
    }
}
