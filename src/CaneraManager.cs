/*
 * Fits the orthographic camera and the object named "sky" to the screen's aspect ratio once at
 * start, choosing one of three size and scale presets.
 */
using UnityEngine;

public class CaneraManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        int w = Screen.width;
        int h = Screen.height;

        // Width over height: 1920 by 1080 gives about 1.78 and takes the last branch with size
        // 5.3, while 1024 by 768 gives about 1.33 and takes the first with 6.3.
        float ratio = (float) w / (float)h;

        print("ratio----------->" + ratio);
        if (ratio < 1.4)
        {
            transform.GetComponent<Camera>().orthographicSize = 6.3f;
            GameObject.Find("sky").transform.localScale = new Vector3(0.9094391f, 1.185619f, 1);
           
        }
        else if (ratio > 1.4 && ratio < 1.6)
        {
            transform.GetComponent<Camera>().orthographicSize = 5.8f;
            GameObject.Find("sky").transform.localScale = new Vector3(0.9211581f, 1.10645f, 1);
        }
        else
        {
            transform.GetComponent<Camera>().orthographicSize = 5.3f;
            GameObject.Find("sky").transform.localScale = new Vector3(1.010223f, 1.10645f, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
