/*
 * Counts points through AddPoint; once Point reaches 10, Update reloads the current scene, where
 * Start sets Point back to zero.
 */
using UnityEngine;

public class GlowBalls : MonoBehaviour
{
    public static GlowBalls Instance { get; set; }
    public GameObject[] glowball = new GameObject[15];
    public int Point;
    void Start()
    {
        Instance = this;
        Point = 0;
    }
    public void AddPoint()
    {
        Point++;
    }
    // Update is called once per frame
    void Update()
    {
        if (Point >= 10)
        {
            print("Game Over");
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
