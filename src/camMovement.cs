using UnityEngine;

public class camMovement : MonoBehaviour
{
    public GameObject arrow;

    // Start is called before the first frame update
    void Start()
    {
        arrow = null;
    }

    public void setArrow(GameObject _arrow)
    {
        arrow = _arrow;
    }
    public void resetCamera()
    {
        transform.position = new Vector3(0, 0, -9.32f);
    }
    // Update is called once per frame
    void Update()
    {
        if(arrow != null)
        {
            Vector3 pos = transform.position;
            float curZ = pos.z;
            // Lerp by frame time moves the camera a fraction of the remaining gap each frame, so
            // it eases toward the arrow and slows as it closes in.
            pos = Vector3.Lerp(transform.position, arrow.transform.position, Time.deltaTime);
            // Keep the camera's own depth; only x and y follow the arrow.
            pos.z = curZ;
            transform.position = pos;
        }
    }
}
