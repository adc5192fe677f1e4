/*
 * Checks how the game starts: the splash art and its timed move to Home, the download of house ads
 * from a local HTTP server into PlayerPrefs and files, and the objects kept across scene loads. It
 * also covers a round's setup, aiming and shooting, the camera and the scenery. ServeAds and
 * AdsWith prepare the server and its content before Launch, and each server is closed once the
 * download has had time to finish. Screen, Input and Time values are set before a round or a
 * frame, so the scene reads them when it runs.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Theory]
    [InlineData(1920, 1080, 420, "phone splash")]
    [InlineData(2048, 1536, 264, "tablet splash")]
    public void Splash_shows_the_art_for_the_screen_and_opens_Home_after_a_second(int width, int height, float dpi, string art)
    {
        // The phone art goes with 1920 by 1080 at 420 dpi, and the tablet art with 2048 by 1536 at
        // 264 dpi.
        Screen.width = width;
        Screen.height = height;
        Screen.dpi = dpi;
        // Without the ad download, which opens Home as soon as it ends.
        Player.Register("Splash", () => { Scenes.Splash(); GameObject.Find("ShowOfflineAdd").SetActive(false); });
        Launch();
        Assert.Equal("Splash", PlayerPrefs.GetString("From"));
        Assert.Equal(art, UnityEngine.Object.FindObjectOfType<SplashScreen>().image.sprite.name);
        // Home follows after about one second: the scene is still Splash at 0.95 s and Home at
        // 1.05 s.
        Player.Run(0.95f);
        Assert.Equal("Splash", Player.scene);
        Player.Run(0.1f);
        Assert.Equal("Home", Player.scene);
    }

    // Starts the stand-in ad server on a free port, serving root or its own files, and points the
    // game at it.
    static HttpListener ServeAds(string root = null)
    {
        // Port 0 makes the OS pick a free loopback port. The probe is stopped so that the server
        // can bind that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Every HttpClient request then goes through the server as a proxy, so URLs on other hosts
        // named in an ad list still reach it.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        return AdServer.Start(port, root);
    }

    // The stand-in server's images with another ad list.
    static string AdsWith(string list)
    {
        // Each call makes a new temp root. It places the ad list under the game's package name in
        // the API folder and copies the bundled ad images into ads.
        string root = Directory.CreateTempSubdirectory().FullName;
        string api = Directory.CreateDirectory(Path.Combine(root, "artwork_apps", "api", "AdvertiseNewApplications", "15")).FullName;
        File.WriteAllText(Path.Combine(api, "com.fruit.shoot.archery.arrow.games"), list);
        Directory.CreateDirectory(Path.Combine(root, "ads"));
        foreach (string png in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "www", "ads")))
        {
            File.Copy(png, Path.Combine(root, "ads", Path.GetFileName(png)));
        }
        return root;
    }

    [Fact]
    public void Splash_stores_the_house_ads_from_the_ad_server_and_Home_shows_the_first()
    {
        HttpListener server = ServeAds();
        Launch();
        Player.Run(0.1f);
        server.Close();
        string www = Path.Combine(AppContext.BaseDirectory, "www", "ads");
        Assert.Equal("Home", Player.scene);
        // The default list stores three ads, with links under Applink and images under texture
        // plus the index. Home then shows ad 0.
        Assert.Equal(3, PlayerPrefs.GetInt("totalcount"));
        Assert.Equal(1, PlayerPrefs.GetInt("OfflineAdStatus"));
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.targetrange", PlayerPrefs.GetString("Applink2"));
        Assert.Equal(File.ReadAllBytes(Path.Combine(www, "target range.png")), File.ReadAllBytes(Application.persistentDataPath + "/texture2"));
        Assert.True(HomeManager.instance.adImage.gameObject.activeSelf);
        Assert.Equal(File.ReadAllBytes(Path.Combine(www, "fruit slicer.png")), HomeManager.instance.adImage.sprite.texture.EncodeToPNG());
    }

    [Fact]
    public void Ads_with_no_image_or_a_failed_download_are_left_out_and_each_stored_ad_keeps_its_link()
    {
        // Of the four entries, b has no image and c names a file the server lacks, so both are
        // dropped. a and d are stored at indexes 0 and 1, in list order.
        HttpListener server = ServeAds(AdsWith(@"{""status"":1,""data"":[
            {""app_link"":""a"",""full_thumb_image_landscape"":""http://apps.example/ads/fruit slicer.png""},
            {""app_link"":""b"",""full_thumb_image_landscape"":""""},
            {""app_link"":""c"",""full_thumb_image_landscape"":""http://apps.example/ads/missing.png""},
            {""app_link"":""d"",""full_thumb_image_landscape"":""http://apps.example/ads/target range.png""}]}"));
        Launch();
        Player.Run(0.1f);
        server.Close();
        Assert.Equal(2, PlayerPrefs.GetInt("totalcount"));
        Assert.Equal("a", PlayerPrefs.GetString("Applink0"));
        Assert.Equal("d", PlayerPrefs.GetString("Applink1"));
        Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "www", "ads", "target range.png")), File.ReadAllBytes(Application.persistentDataPath + "/texture1"));
    }

    [Theory]
    [InlineData(null)]
    [InlineData(@"{""status"":0}")]
    public void Without_the_ad_server_or_with_no_ads_on_it_Home_opens_at_once_with_no_ad(string list)
    {
        using HttpListener server = list == null ? null : ServeAds(AdsWith(list));
        // A null list means no server at all, and status 0 means a server with no ads. In both
        // cases Home is up within 0.05 s with OfflineAdStatus 0 and no ad shown.
        Launch();
        Player.Run(0.05f);
        Assert.Equal("Home", Player.scene);
        Assert.Equal(0, PlayerPrefs.GetInt("OfflineAdStatus"));
        Assert.False(HomeManager.instance.adImage.gameObject.activeSelf);
    }

    [Fact]
    public void Loading_Splash_again_keeps_one_of_each_kept_object_and_the_first_sound_manager_and_ad_loader()
    {
        Home();
        Soundmanager sounds = Soundmanager.instance;
        ShowOfflineAdd ads = ShowOfflineAdd.Instance;
        // Loading Splash again must keep the first Soundmanager and ShowOfflineAdd as the
        // instances. The ad API is called once in total, and each kept object exists once.
        SceneManager.LoadSceneAsync("Splash");
        Player.Run(0.1f);
        Assert.Same(sounds, Soundmanager.instance);
        Assert.Same(ads, ShowOfflineAdd.Instance);
        Assert.Single(Regex.Matches(Log, "add APIcalling"));
        foreach (string kept in new[] { "ShowOfflineAdd", "Soundmanager", "GoogleMobileAdsDemoScript1" })
        {
            Assert.Single(Player.Objects, g => g.name == kept);
        }
    }

    [Theory]
    [InlineData(0, "5")]
    [InlineData(2, "7")]
    public void A_round_starts_with_ten_arrows_the_mode_best_a_nocked_arrow_fruit_and_music(int level, string best)
    {
        // Bests are set for levels 0 and 2, so each round must show its own level's best.
        PlayerPrefs.SetInt("YourbestScore0", 5);
        PlayerPrefs.SetInt("YourbestScore2", 7);
        bowAndArrow1 round = Round(level);
        Assert.Equal("10", MainUtility.Instance.ArrowCount.text);
        Assert.Equal("0", MainUtility.Instance.localScoreTXT.text);
        Assert.Equal(best, round.best.text);
        // Level 0 starts with RemainFruit 0 and every other level with 40. Child 1 of the bow is
        // the nocked arrow.
        Assert.Equal(level == 0 ? 0 : 40, PlayerPrefs.GetInt("RemainFruit_" + level));
        Assert.Equal("arrow", round.transform.GetChild(1).gameObject.name);
        Assert.Single(MainUtility.Instance.ballonList);
        Assert.True(Named("background music").GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(1f, 25)]
    [InlineData(0.7f, 37)]
    [InlineData(0.5f, 50)]
    public void Holding_left_of_the_bow_aims_and_pulls_and_release_shoots_by_the_pull(float timeScale, float speed)
    {
        bowAndArrow1 round = Round(0);
        // A lower timeScale gives a faster arrow: speed 25 at 1, 37 at 0.7 and 50 at 0.5, each
        // times the pull 0.943.
        Time.timeScale = timeScale;
        // Pointer 0.8 left of and 0.5 below the bow: 32 degrees, pull 0.943.
        Input.mousePosition = new Vector3((-4 / 9.422222f + 1) * 960, (-1.5f / 5.3f + 1) * 540, 0);
        Input.mouseHeld = true;
        Player.Frame();
        // Holding turns the bow to 32 degrees and draws the string's second point back to x
        // -1.383.
        Assert.Equal(32, round.transform.eulerAngles.z, 0);
        Assert.Equal(-1.383f, round.bowString.GetComponent<LineRenderer>().GetPosition(1).x, 2);
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Player.Frame();
        GameObject arrow = Flying;
        Assert.Equal(speed * 0.943f, arrow.GetComponent<Rigidbody>().velocity.magnitude, 1);
        // After 0.2 s one arrow is spent and a new one is nocked. The flying arrow points along
        // its velocity.
        Player.Run(0.2f);
        Assert.Equal(9, round.no_of_arrows);
        Assert.Equal("arrow", round.transform.GetChild(1).gameObject.name);
        Vector3 v = arrow.GetComponent<Rigidbody>().velocity;
        Assert.Equal(Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg, arrow.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void Aim_stops_at_minus_30_degrees_and_takes_pointers_right_of_x_minus_4_as_on_it()
    {
        bowAndArrow1 round = Round(0);
        // A pointer at (-8, 5) would aim below the limit, so the bow is held at -30 degrees, which
        // reads as 330.
        Shoot(-8, 5);
        Assert.Equal(330, round.transform.eulerAngles.z, 0);
        Player.Frame();
        // A pointer at (0, -5) lies right of x -4, so it aims as if on that line: atan2(4, 0.8)
        // gives about 78.7 degrees.
        Shoot(0, -5);
        Assert.Equal(Mathf.Atan2(4, 0.8f) * Mathf.Rad2Deg, round.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Menu_starts_a_new_round_of_ten_the_back_key_there_quits_and_startGame_plays_on()
    {
        bowAndArrow1 round = Round(0);
        Shoot(-8, -4);
        Player.Frame();
        Time.timeScale = 0.5f;
        // showMenu resets the round to ten arrows and score 0 and sets timeScale back to 1. Escape
        // then quits, and startGame sets the state back to game.
        round.showMenu();
        Assert.Equal(10, round.no_of_arrows);
        Assert.Equal("0", MainUtility.Instance.localScoreTXT.text);
        Assert.Equal(1, Time.timeScale);
        Input.key = KeyCode.Escape;
        Player.Frame();
        Assert.True(Player.quit);
        round.startGame();
        Assert.Equal(bowAndArrow1.GameStates.game, round.gameState);
    }

    [Fact]
    public void Camera_follows_an_arrow_and_goes_back()
    {
        Round(0);
        camMovement view = UnityEngine.Object.FindObjectOfType<camMovement>();
        Shoot(-8, -4);
        // setArrow makes the camera rise with the arrow while z stays at -9.32. resetCamera puts
        // it back at (0, 0, -9.32).
        view.setArrow(Flying);
        Player.Run(0.2f);
        Assert.True(view.transform.position.y > 0);
        Assert.Equal(-9.32f, view.transform.position.z);
        view.resetCamera();
        Assert.Equal(new Vector3(0, 0, -9.32f), view.transform.position);
    }

    [Fact]
    public void Ten_glow_points_reload_the_scene_and_clouds_drift_and_wrap()
    {
        bowAndArrow1 round = Round(0);
        cloudMove cloud = UnityEngine.Object.FindObjectOfType<cloudMove>();
        float x = cloud.transform.position.x;
        Player.Frame();
        // Each frame a cloud moves by its speed, and once past x 12 it wraps to -12.
        Assert.Equal(x + cloud.speed, cloud.transform.position.x, 4);
        cloud.transform.position = new Vector3(11.999f, 4, 0);
        Player.Frame();
        Assert.Equal(-12, cloud.transform.position.x);
        // Ten AddPoint calls reload FruitArrow within 0.05 s, giving a new bowAndArrow1 instance
        // and resetting Point to 0.
        for (int i = 0; i < 10; i++)
        {
            GlowBalls.Instance.AddPoint();
        }
        Player.Run(0.05f);
        Assert.Equal("FruitArrow", Player.scene);
        Assert.NotSame(round, bowAndArrow1.instance);
        Assert.Equal(0, GlowBalls.Instance.Point);
    }

    [Theory]
    [InlineData(1024, 768, 6.3f, 0.9094391f)]
    [InlineData(1500, 1000, 5.8f, 0.9211581f)]
    [InlineData(1920, 1080, 5.3f, 1.010223f)]
    public void Camera_size_and_sky_follow_the_screen_ratio(int width, int height, float size, float skyWidth)
    {
        // Each screen ratio has its own orthographic size and sky width. For example, 1024 by 768
        // gives 6.3 and 1920 by 1080 gives 5.3.
        Screen.width = width;
        Screen.height = height;
        Round(0);
        Assert.Equal(size, Camera.main.orthographicSize);
        Assert.Equal(skyWidth, GameObject.Find("sky").transform.localScale.x);
    }
}
