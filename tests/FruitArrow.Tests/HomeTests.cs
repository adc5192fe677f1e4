/*
 * Drives the home scene through HomeManager and checks what it leaves in PlayerPrefs, in panel
 * visibility, in Player.scene and in the text captured in Log. Most tests seed PlayerPrefs or
 * files under Application.persistentDataPath before calling Home(), so the scene starts from that
 * state. Time moves with Player.Frame for one frame or Player.Run for a span of seconds. Key
 * presses are set on Input before a frame runs. The store, sound, share and push checks reach the
 * same scene through Purchaser, Soundmanager and the log.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    /// <summary>
    /// Presses the back key by setting Escape on Input and running one frame, so the scene's
    /// per-frame input handling sees it once.
    /// </summary>
    static void Back()
    {
        Input.key = KeyCode.Escape;
        Player.Frame();
    }

    [Fact]
    public void A_stored_ad_shows_on_arrival_from_Splash_Download_opens_its_link_and_Close_moves_on_wrapping()
    {
        // Two ads are stored and the current index is 1, so only the second ad's link and image
        // file are written.
        PlayerPrefs.SetInt("totalcount", 2);
        PlayerPrefs.SetInt("App_ID", 1);
        PlayerPrefs.SetString("Applink1", "https://example.com/second");
        File.WriteAllBytes(Application.persistentDataPath + "/texture1", new byte[] { 1, 2, 3 });
        HomeManager home = Home();
        Assert.True(home.adImage.gameObject.activeSelf);
        // The shown sprite's texture must give back exactly the bytes stored in texture1.
        Assert.Equal(new byte[] { 1, 2, 3 }, home.adImage.sprite.texture.EncodeToPNG());
        home.ClickonDownloadButton1();
        Assert.Contains("open URL: https://example.com/second", Log);
        Assert.False(home.adImage.gameObject.activeSelf);
        // Close moves the index forward modulo totalcount: from 1 it wraps to 0, and a second
        // Close moves it to 1.
        home.clickCloseButton();
        Assert.Equal(0, PlayerPrefs.GetInt("App_ID"));
        home.clickCloseButton();
        Assert.Equal(1, PlayerPrefs.GetInt("App_ID"));
    }

    [Fact]
    public void Timed_shows_the_level_list_and_Relax_opens_its_scene_at_level_0()
    {
        HomeManager home = Home();
        home.Switchscene("Timed");
        // Timed sets Game_modes to 1 and opens the level list; it does not load a scene.
        Assert.Equal(1, PlayerPrefs.GetInt("Game_modes"));
        Assert.True(home.level_panel.activeSelf);
        // LevelID is set to 4 first, to show that the relax path resets it to 0.
        PlayerPrefs.SetInt("LevelID", 4);
        home.Switchscenerelax("FruitArrow");
        // The scene change lands only after a frame.
        Player.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Game_modes"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelID"));
        Assert.Equal("FruitArrow", Player.scene);
    }

    [Fact]
    public void A_locked_level_shows_the_notice_for_a_second_and_an_open_one_starts_after_the_interstitial()
    {
        HomeManager home = Home();
        home.Switchscene("Timed");
        home.selectLevel(2);
        // Together with the next check, this shows the notice lasts about one second: it is still
        // up at 0.95 s and gone at 1.05 s, while the scene stays Home.
        Player.Run(0.95f);
        Assert.True(home.alertmsg.activeSelf);
        Player.Run(0.1f);
        Assert.False(home.alertmsg.activeSelf);
        Assert.Equal("Home", Player.scene);
        // Level 1 goes through where level 2 did not. It logs the interstitial, shows the loader
        // and stores LevelID at once, and the scene loads on the next frame.
        home.selectLevel(1);
        Assert.Contains("ads: interstitial", Log);
        Assert.True(home.loader.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelID"));
        Player.Frame();
        Assert.Equal("FruitArrow", Player.scene);
    }

    [Fact]
    public void With_ads_removed_a_level_starts_without_the_interstitial()
    {
        // ads at 1 is the same flag a paid removal sets in the store test.
        PlayerPrefs.SetInt("ads", 1);
        Home().selectLevel(1);
        Assert.DoesNotContain("ads: interstitial", Log);
    }

    [Fact]
    public void The_level_list_opens_the_unlocked_levels_and_shows_their_stars()
    {
        // Levels 0 to 2 are unlocked with 1, 2 and 3 stars. Level 3 keeps its defaults.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("LockLevelID" + i, 0);
            PlayerPrefs.SetInt("LevelStr" + i, i + 1);
        }
        HomeManager home = Home();
        home.Switchscene("Timed");
        Player.Frame();
        for (int i = 0; i < 4; i++)
        {
            // An unlocked level's image has full green and no lock icon; only level 3 keeps its
            // lock.
            Assert.Equal(i < 3, home.Levels[i].GetComponent<Image>().color.g == 1);
            Assert.Equal(i == 3, home.LockLevel[i].activeSelf);
            for (int s = 0; s < 4; s++)
            {
                // Child 1 of each level holds four star icons, and only the one at index (stars
                // mod 4) is shown. Level 0 shows icon 1 and level 2 shows icon 3. Level 3 has no
                // stars and shows icon 0.
                Assert.Equal(s == (i + 1) % 4, home.Levels[i].transform.GetChild(1).GetChild(s).gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void Back_closes_each_panel_in_turn_then_opens_and_closes_the_exit_panel_and_Exit_quits()
    {
        HomeManager home = Home();
        // The array follows the order in which Back closes panels, from the connection notice to
        // the ad.
        GameObject[] order = { home.noConnection, home.alertmsg, home.level_panel, home.level_mode_panel, home.adImage.gameObject };
        foreach (GameObject panel in order)
        {
            panel.SetActive(true);
        }
        foreach (GameObject panel in order)
        {
            Back();
            Assert.False(panel.activeSelf);
            // After each Back, every panel later in the array is still open, so one press closes
            // only the first open panel.
            Assert.All(order.SkipWhile(p => p != panel).Skip(1), p => Assert.True(p.activeSelf));
        }
        // With no panel left, Back opens the exit panel, and a further Back closes it.
        Back();
        Assert.True(home.exitpanel.activeSelf);
        Back();
        Assert.False(home.exitpanel.activeSelf);
        home.Exit();
        Assert.True(Player.quit);
    }

    [Fact]
    public void The_settings_icon_follows_the_Sound_flag_and_the_toggle_flips_both()
    {
        PlayerPrefs.SetInt("Sound", 1);
        HomeManager home = Home();
        home.showSettingDailog();
        Assert.True(home.settingPanel.activeSelf);
        // soundOnOff[1] pairs with Sound 1 and soundOnOff[0] with Sound 0. Each setVolume flips
        // the flag and the icon together.
        Assert.Same(home.soundOnOff[1], home.sound.sprite);
        home.setVolume();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Same(home.soundOnOff[0], home.sound.sprite);
        home.setVolume();
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Same(home.soundOnOff[1], home.sound.sprite);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void Every_sound_plays_only_while_Sound_is_0(int sound, bool plays)
    {
        // Sound is set after Home(), so each play call reads the flag when it runs, not when the
        // scene starts.
        Home();
        PlayerPrefs.SetInt("Sound", sound);
        Soundmanager s = Soundmanager.instance;
        s.Button_Clickbutton();
        s.Clock_ticButton();
        s.DragArrow_Sound();
        s.ShootArrow_Sound();
        s.fruitcutSound();
        s.BackgroundStart();
        s.good_Word_Sound();
        s.Excellent_word_Sound();
        // Index 5 is left out of the check.
        Assert.All(new[] { 0, 1, 2, 3, 4, 6, 7, 8 }, i => Assert.Equal(plays, s.transform.GetChild(i).GetComponent<AudioSource>().isPlaying));
    }

    [Fact]
    public void More_games_opens_the_developer_page_online_and_the_no_connection_notice_offline()
    {
        PlayerPrefs.SetInt("OfflineAdStatus", 1);
        HomeManager home = Home();
        home.moreClick();
        Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=", Log);
        // Once the network is unreachable, the same call shows noConnection and opens no link.
        Application.internetReachability = NetworkReachability.NotReachable;
        home.moreClick();
        Assert.True(home.noConnection.activeSelf);
    }

    [Fact]
    public void Share_sends_the_intent_with_the_product_name_and_store_link()
    {
        // The log records the intent's subject, the text with the store link, and the call that
        // starts the activity.
        Home().shareText();
        Assert.Contains("putExtra(android.content.Intent.EXTRA_SUBJECT, FruitArrow)", Log);
        Assert.Contains("EXTRA_TEXT, Download and Enjoy This Amazing Game \n https://play.google.com/store/apps/details?id=com.fruit.shoot.archery.arrow.games)", Log);
        Assert.Contains("currentActivity.startActivity(android.content.Intent)", Log);
    }

    [Fact]
    public void The_home_buttons_fill_in_turn_once_the_ad_is_gone()
    {
        PlayerPrefs.SetInt("totalcount", 1);
        File.WriteAllBytes(Application.persistentDataPath + "/texture0", new byte[1]);
        HomeManager home = Home();
        // While the single stored ad is up, the buttons stay hidden even after 2 s.
        Player.Run(2);
        Assert.False(home.home_btnAnimations.activeSelf);
        home.clickCloseButton();
        // At 1.5 s after Close, the first button is full, the second is part filled and the third
        // is empty. One more second fills all three, so they fill one after another.
        Player.Run(1.5f);
        Image[] buttons = Enumerable.Range(0, 3).Select(i => home.home_btnAnimations.transform.GetChild(i).GetComponent<Image>()).ToArray();
        Assert.Equal(1, buttons[0].fillAmount);
        Assert.InRange(buttons[1].fillAmount, 0.05f, 0.95f);
        Assert.Equal(0, buttons[2].fillAmount);
        Player.Run(1);
        Assert.All(buttons, b => Assert.Equal(1, b.fillAmount));
    }

    [Fact]
    public void The_store_declines_unpaid_purchases_and_a_paid_one_removes_ads_or_opens_every_level()
    {
        HomeManager home = Home();
        Purchaser store = Object.FindObjectOfType<Purchaser>();
        // By the time Home is up, price7 is stored as an empty string rather than left unset.
        Assert.Equal("", PlayerPrefs.GetString("price7", "none"));
        // Plain buy calls are declined here and change neither ads nor the level locks.
        store.BuyNonConsumable();
        store.BuyNonConsumable2();
        Assert.Contains("com.removeadvertisement declined", Log);
        Assert.Contains("com.unlockall_levels declined", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Assert.Equal(1, PlayerPrefs.GetInt("LockLevelID1", 1));
        // The remove-ads product sets ads to 1. The unlock-all product sets LockLevelID0 to
        // LockLevelID9 to 0 and hides every lock icon on the open scene.
        store.ProcessPurchase(new PurchaseEventArgs(store.removeAds));
        Assert.Equal(1, PlayerPrefs.GetInt("ads"));
        store.ProcessPurchase(new PurchaseEventArgs(store.unloackAll));
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(0, PlayerPrefs.GetInt("LockLevelID" + i, 1)));
        Assert.All(home.LockLevel, l => Assert.False(l.activeSelf));
    }

    [Fact]
    public void Home_starts_push_with_the_notification_handler()
    {
        Home();
        // Opening Home alone is enough to start push notifications with a handler.
        Assert.Contains("push: OneSignal started for YOUR_ONESIGNAL_APP_ID with a notification handler", Log);
    }
}
