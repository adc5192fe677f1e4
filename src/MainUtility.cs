using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Supplies the fruit of a round. Start stores the level's fruit count (mode 1, unless the round
/// resumes after a watched video), starts the music and spawns the first fruit. Destroyer replaces
/// lost fruit in mode 1 on levels 1 to 3; everywhere else fruit keep coming on a timer until the
/// round is over.
/// </summary>
public class MainUtility : MonoBehaviour
{
    public static MainUtility Instance { get; set; }
    public int game_over_flag;
    public List<GameObject> ballonList = new List<GameObject>();
    public Text localScoreTXT;
    public Text ArrowCount;
    public GameObject[] fruits;

    // Fruit per level, each at least the level's top score band in bowAndArrow1.
    int[] levelFruit = { 40, 40, 40, 40, 60, 80, 100, 100, 120, 150 };

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Game_modes", 0) == 1 && PlayerPrefs.GetInt("watchVideoSuccess", 0) == 0)
        {
            PlayerPrefs.SetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID"), levelFruit[PlayerPrefs.GetInt("LevelID") - 1]);
        }
        Soundmanager.instance.BackgroundStart();
        if (PlayerPrefs.GetInt("Game_modes", 0) == 1 && PlayerPrefs.GetInt("LevelID", 0) < 4)
        {
            Spawn1();
        }
        else
        {
            StartCoroutine(SpawnOnTimer());
        }
    }

    IEnumerator SpawnOnTimer()
    {
        while (game_over_flag == 0)
        {
            Spawn1();
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// A random fruit below the field on the right, rising slowly like a balloon.
    /// </summary>
    public void Spawn1()
    {
        GameObject fruit = Instantiate(fruits[Random.Range(0, fruits.Length)], new Vector3(Random.Range(0f, 8f), -7f, 0), Quaternion.identity);
        fruit.GetComponent<Rigidbody>().useGravity = false;
        fruit.GetComponent<Rigidbody>().velocity = new Vector3(0, Random.Range(1.5f, 2.5f), 0);
        ballonList.Add(fruit);
    }
}
