using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public Image image;
    public Sprite MiTab;

    // Use this for initialization
    IEnumerator Start()
    {
        // A dpi of 0 means the platform can't tell it, and the size is then unknown.
        if (Screen.dpi > 0 && DeviceDiagonalSizeInInches() > 7.5f)
        {
            image.GetComponent<Image>().sprite = MiTab;
        }
        
        PlayerPrefs.SetString("From","Splash");
        // Home loads after one second, with From already set to Splash.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync("Home");
    }


    /// <summary>
    /// For example, 1920 x 1200 at 320 dpi is 6 by 3.75 inches, about 7.08 inches across, so it
    /// stays under 7.5.
    /// </summary>
    public static float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        return diagonalInches;
    }
}
