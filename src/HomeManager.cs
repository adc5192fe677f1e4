/*
 * Drives the home screen of a Unity game: it shows and hides UI panels, handles the back key,
 * toggles sound and starts game scenes. State passes between scenes and visits through PlayerPrefs
 * keys such as LevelID, Game_modes, From, Sound and App_ID. Start resets per-visit flags and may
 * show a house ad. Update then handles Escape each frame in a fixed order of open panels and plays
 * the button animation once. The public methods serve as UI button handlers.
 */
using OneSignalPush.MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HomeManager : MonoBehaviour
{

    public GameObject[] Levels, LockLevel;

    // click Panel name access views 
    public GameObject main_panel, level_panel, level_mode_panel, exitpanel, settingPanel, alertmsg, home_btnAnimations, loader, noConnection;

    /// <summary>
    /// Index 0 is shown when Sound is 0 and index 1 otherwise; setVolume and showSettingDailog both
    /// follow this mapping.
    /// </summary>
    public Sprite[] soundOnOff;
 
    public Image adImage; 
    public Image sound;

    int i, currentindex;


    /// <summary>
    /// Set in Start to the active component so other scripts can reach this screen.
    /// </summary>
    public static HomeManager instance
    { set; get; }

    static OneSignal.NotificationOpened hj; 



    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {


    }
  

    void Start()
    {
        // WaitForSeconds in wait is scaled by timeScale, so it must be 1 for the alert to hide
        // after one second.
        Time.timeScale = 1f;
        instance = this;
        // Cleared on every visit so Update plays the home button animation once per visit.
        PlayerPrefs.SetInt("onetime_home_btnAnim", 0);
        // Level 1 checks key LockLevelID0, so this keeps it unlocked; other unset keys read as
        // locked in selectLevel.
        PlayerPrefs.SetInt("LockLevelID"+0, 0);

        // From reads as Splash when unset; once selectLevel or Switchscenerelax stores Home, this
        // test fails until Splash is stored again.
        if(PlayerPrefs.GetString("From", "Splash").Equals("Splash") && PlayerPrefs.GetInt("totalcount") > 0)
        {

            ShowOfflineAdd.Instance.ShowOfflineAds(adImage);

        }

        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
    .HandleNotificationOpened(HandleNotificationOpened)
    .EndInit();

        if (Application.internetReachability != NetworkReachability.NotReachable
                    && PlayerPrefs.GetInt("from_splash", 1) == 1)
        {
        }

    }

    public void shareText()
    {
        Soundmanager.instance.Button_Clickbutton();
        
        string body = Application.productName;
        // subject holds the share message with the store link and is sent as EXTRA_TEXT, while
        // body, the product name, becomes EXTRA_SUBJECT.
        string subject = "Download and Enjoy This Amazing Game \n " + "https://play.google.com/store/apps/details?id=" + Application.identifier;

        // Builds an Android ACTION_SEND intent through Java interop, so this works only in an
        // Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), body);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), subject);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);  
    }

    void Update()
    {
        // Back closes the topmost overlay: the exit panel first, then the level panel (returning
        // to the mode panel), the mode panel, and the no-connection panel. Only with nothing else
        // open does it show the exit panel; the later branches close the alert, ad and loader.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (exitpanel.activeSelf)
            {
                exitpanel.SetActive(false);
                return;
            }
            else
            {
                
                if(level_panel.active && !alertmsg.activeSelf)
                {
                    level_panel.SetActive(false);
                    level_mode_panel.SetActive(true);
                }
                else if(level_mode_panel.active && !alertmsg.activeSelf)
                {
                    level_mode_panel.SetActive(false);
                }
                else
                if (noConnection.gameObject.activeSelf)
                {
                    noConnection.gameObject.SetActive(false);
                }
                else
                if (main_panel.active && !level_mode_panel.active &&
                    !level_panel.active && !adImage.gameObject.active
                    && !loader.gameObject.active && !noConnection.gameObject.activeSelf)
                {
                    exitpanel.SetActive(true);
                }
                else
                if (alertmsg.activeSelf)
                {
                    alertmsg.SetActive(false);
                }
                else
                if (adImage.gameObject.activeSelf)
                {
                    adImage.gameObject.SetActive(false);
                }
                else
                if (loader.gameObject.activeSelf)
                {
                    loader.gameObject.SetActive(false);
                }
            }

        }
        // Waits until the ad image is hidden so the animation does not start beneath it.
        if (PlayerPrefs.GetInt("onetime_home_btnAnim", 0) == 0 && !adImage.gameObject.activeSelf)
        {
            PlayerPrefs.SetInt("onetime_home_btnAnim", 1);
            home_btnAnimations.SetActive(true);
        }
    }

    public void selectLevel(int level_no)
    {
        PlayerPrefs.SetInt("watchVideoSuccess", 0);
        Soundmanager.instance.Button_Clickbutton();
        // Level n is playable when key LockLevelID(n-1) is 0; selectLevel(3) reads LockLevelID2,
        // and an unset key defaults to 1, which is locked.
        if (PlayerPrefs.GetInt("LockLevelID" + (level_no - 1), 1) == 0)
        {
            GoogleMobileAdsDemoScript1.Instance.ShowInterstitial();
            PlayerPrefs.SetString("From", "Home");
            loader.SetActive(true);
            // Stored before the async load starts so the next scene can read which level was
            // chosen.
            PlayerPrefs.SetInt("LevelID", level_no);
            SceneManager.LoadSceneAsync("FruitArrow");
        }
        else
        {
            alertmsg.SetActive(true);
            // Hides the alert again after one second.
            StartCoroutine("wait");
            print("1st complete privous levels");
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        alertmsg.SetActive(false);
    }
    /// <summary>
    /// name is unused; this only sets Game_modes to 1 and opens the level list, leaving the scene
    /// load to selectLevel.
    /// </summary>
    public void Switchscene(string name)
    {
        PlayerPrefs.SetInt("Game_modes", 1);
        level_panel.SetActive(true);
    }

    public void Switchscenerelax(string name)
    {
        PlayerPrefs.SetString("From", "Home");
        loader.SetActive(true);
        PlayerPrefs.SetInt("watchVideoSuccess", 0);
        PlayerPrefs.SetInt("Game_modes", 0);
        // This path stores LevelID 0, whereas selectLevel stores 1-based level numbers.
        PlayerPrefs.SetInt("LevelID", 0);
        SceneManager.LoadSceneAsync(name);
    }

    public void SetFalse(GameObject obj)
    {        
        obj.SetActive(false);
    }

    public void SetTrue(GameObject obj)
    {
        obj.SetActive(true);
    }


    public void moreClick()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Opens the store page only when OfflineAdStatus is 1; otherwise an online click does
            // nothing.
            if (PlayerPrefs.GetInt("OfflineAdStatus", 0) == 1)
            {
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Brisavio+Game+Studios");
            }
        }
        else
        {
           noConnection.SetActive(true);
            
        }

    }

    public void Exit()
    {
        Application.Quit();
    }


    public void setVolume()
    {
        // An unset Sound key reads as 0, so the first toggle sets it to 1.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            sound.GetComponent<Image>().sprite = soundOnOff[1];

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            sound.GetComponent<Image>().sprite = soundOnOff[0];


        }

    }
    public void showSettingDailog()
    {
        settingPanel.SetActive(true);

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            sound.GetComponent<Image>().sprite = soundOnOff[0];
        }
        else
        {
            sound.GetComponent<Image>().sprite = soundOnOff[1];
        }

    }

    public void ClickonDownloadButton1()
    {
        adImage.gameObject.SetActive(false);
        // The key is Applink plus the current App_ID, such as Applink2; a missing key yields "0".
        string a = PlayerPrefs.GetString("Applink" + PlayerPrefs.GetInt("App_ID", 0),"0");
        Application.OpenURL(a);
    }

    public void clickCloseButton()
    {
        adImage.gameObject.SetActive(false);

        // Advances to the next ad, wrapping at totalcount: with totalcount 3, App_ID 2 becomes 3,
        // equals the count and resets to 0, so indices cycle 0, 1, 2.
        PlayerPrefs.SetInt("App_ID", (PlayerPrefs.GetInt("App_ID")+1));
        if( PlayerPrefs.GetInt("App_ID" , 0) ==  PlayerPrefs.GetInt("totalcount", 0))
        {
            PlayerPrefs.SetInt("App_ID", 0);
        }
    }

}
