using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh as the start does: a new save folder, the scenes the start
/// builds, a phone screen, a connection but no ad server, and what the game prints kept in Log.
/// A script that throws fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    protected string Log => output.ToString();

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
        Screen.width = 1920;
        Screen.height = 1080;
        Screen.dpi = 420;
        Console.SetOut(output);
        Console.SetError(output);
        Player.Reset();
        Scenes.Register();
        // A new process would start with no store controller.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose() => Assert.DoesNotContain("exception:", Log);

    protected static void Launch()
    {
        SceneManager.LoadSceneAsync("Splash");
        Player.Frame();
    }

    // Splash, then Home, which opens at once when the ad server can't be reached.
    protected static HomeManager Home()
    {
        Launch();
        Player.Run(0.1f);
        return HomeManager.instance;
    }

    // A round started from Home as its buttons do: relax for level 0, else Timed at that level.
    protected static bowAndArrow1 Round(int level)
    {
        HomeManager home = Home();
        if (level == 0)
        {
            home.Switchscenerelax("FruitArrow");
        }
        else
        {
            PlayerPrefs.SetInt("LockLevelID" + (level - 1), 0);
            home.Switchscene("Timed");
            home.selectLevel(level);
        }
        Player.Run(0.1f);
        return bowAndArrow1.instance;
    }

    protected static GameObject Named(string name) => Player.Objects.Last(g => g.name == name);
    protected static GameObject Flying => Player.Objects.Last(g => g.tag == "Arrow" && g.GetComponent<Rigidbody>());

    // Holds the pointer at a world point, then lets go.
    protected static void Shoot(float x, float y)
    {
        float size = Camera.main.orthographicSize;
        Input.mousePosition = new Vector3((x / (size * Screen.width / Screen.height) + 1) * Screen.width / 2, (y / size + 1) * Screen.height / 2, 0);
        Input.mouseHeld = true;
        Player.Frame();
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Player.Frame();
    }

    // Shoots level to the right and stands the given number of fruit in the arrow's way.
    protected static void ShootThrough(int fruit)
    {
        Shoot(-8, -1);
        for (int i = 0; i < fruit; i++)
        {
            MainUtility.Instance.Spawn1();
            GameObject f = MainUtility.Instance.ballonList.Last();
            f.GetComponent<Rigidbody>().velocity = Vector3.zero;
            f.transform.position = Flying.transform.position + new Vector3(2 + 2 * i, 0, 0);
        }
    }

    // Ends the round with the given score, as the last arrow landing or the last fruit would.
    protected static void End(bowAndArrow1 round, int score)
    {
        round.local_Score = score;
        round.gameState = bowAndArrow1.GameStates.over;
        Player.Frame();
    }

    protected static string Score(GameObject panel, int child) => panel.transform.GetChild(0).GetChild(child).GetComponent<UnityEngine.UI.Text>().text;
}
