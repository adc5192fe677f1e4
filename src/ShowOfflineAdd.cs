/*
 * Downloads a list of house ads from a web API at startup, then loads the Home scene. Each ad
 * image is saved as a PNG in persistent storage, with its app link in PlayerPrefs. Awake keeps a
 * single instance alive across scenes, Start sends the request, Processjson filters the reply, and
 * StoreImage downloads and stores the images in turn. ShowOfflineAds later shows one saved image,
 * chosen by the App_ID preference. A request error, or any status other than "1", goes straight to
 * Home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowOfflineAdd : MonoBehaviour {
    public static ShowOfflineAdd Instance;
    int i;
    int currentindex;

    private string url;

    public class ParseJsonData
    {
        public string Status;
        public List<string> full_thumb_image = new List<string>();
        public List<string> Applink = new List<string>();
        public List<Sprite> FullImage = new List<Sprite>();
    }
    ParseJsonData PJD = new ParseJsonData();

    void Awake()
    {
        // A second copy that arrives with a reloaded scene is removed, so only the first copy runs
        // the download.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        PlayerPrefs.SetInt("status", 0);
        
        PlayerPrefs.SetInt("splash", 1);
        DontDestroyOnLoad(gameObject);
    }
	void Start () {
        if (Instance != this)
            return;
        print("add show" + Application.persistentDataPath);
         url = "http://apps.example/artwork_apps/api/AdvertiseNewApplications/" + 15 + "/com.fruit.shoot.archery.arrow.games";
        i = PlayerPrefs.GetInt("App_ID", 0);
        StartCoroutine(APIcalling());
     
    }

    IEnumerator APIcalling()
    {
        print("add APIcalling");
        WWW www = new WWW(url);
		
        yield return www;
        if (www.error == null)  
        {
            Processjson(www.text);
        }
        else
        {
            SceneManager.LoadSceneAsync("Home");
        }

    }

    public void Processjson(string JsonString)
    {
        print("process data---------------------------");
        JsonData jsondata = JsonMapper.ToObject(JsonString);

        PJD.Status = jsondata["status"].ToString();

        if (PJD.Status.Equals("1"))
        {
            PlayerPrefs.SetInt("OfflineAdStatus", 1);

           
            for (int i = 0; i < jsondata["data"].Count; i++)
            {
               
                // Entries with an empty landscape image are skipped. The link and the image URL
                // are added together, so Applink and full_thumb_image keep the same index for each
                // ad.
                if (jsondata["data"][i]["full_thumb_image_landscape"].ToString() != string.Empty)
                {
                    PJD.Applink.Add(jsondata["data"][i]["app_link"].ToString());
                    string url = jsondata["data"][i]["full_thumb_image_landscape"].ToString();
                    // Spaces are percent-encoded so that the image URL can be requested.
                    url = url.Replace(" ", "%20");
                    PJD.full_thumb_image.Add(url);
               
                }
                
            }
            StartCoroutine(StoreImage(PJD.full_thumb_image));
        }
        else
        {
            SceneManager.LoadSceneAsync("Home");
        }
    }

    IEnumerator StoreImage(List<string> Urls)
    {
        for (int i = 0; i < Urls.Count; i++)
        {
            print("IEnumerator StoreImage--------------------------------" +Urls[i]+" "+i);
            if (Urls[i] != string.Empty)
            { 
                Texture2D texture = new Texture2D(800, 480);
                WWW www = new WWW(Urls[i]);
                yield return www;
                // A failed download adds no sprite, so the saved numbers stay contiguous. With
                // three URLs where the second fails, texture0 and Applink0 hold ad 0, texture1 and
                // Applink1 hold ad 2, and totalcount is 2.
                if (www.error != null)
                    continue;
                // LoadImageIntoTexture replaces the 800 by 480 placeholder size with the
                // downloaded image's own size.
                www.LoadImageIntoTexture(texture);


                // The pivot at (0, 0) puts the sprite's origin at its bottom-left corner.
                Sprite m_image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0f, 0f));
                PJD.FullImage.Add(m_image);

                // Saved ads are numbered in turn, each with its link, so that texture n opens Applink n.
                int n = PJD.FullImage.Count - 1;
                string path = Application.persistentDataPath + "/texture" + n;
                File.WriteAllBytes(path, texture.EncodeToPNG());
                PlayerPrefs.SetString("Applink" + n, PJD.Applink[i]);
                print("Path------------" + path);
                PlayerPrefs.SetInt("totalcount", PJD.FullImage.Count);
            }
        }
        // showAdd is set once every URL has been tried, even when no download succeeded.
        PlayerPrefs.SetInt("showAdd", 1);
        SceneManager.LoadSceneAsync("Home");
    }
    
    /// <summary>
    /// Shows the house ad saved as texture + App_ID in persistentDataPath on the given Image.
    /// </summary>
    public void ShowOfflineAds(Image adImage)
    {
        Texture2D texture = new Texture2D(800, 480);
        // App_ID has to lie between 0 and totalcount minus 1. A number with no saved file makes
        // ReadAllBytes throw.
        texture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/texture" + PlayerPrefs.GetInt("App_ID", 0)));
        adImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0f, 0f));
        adImage.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
      
    }
}
