/*
 * Keeps one persistent object whose children hold the game's audio sources. Each sound plays on
 * request only while the Sound preference is 0. Start binds each field to a fixed child index, so
 * the order of the children in the hierarchy must not change. The two stop methods do not check
 * the preference.
 */
using UnityEngine;

public class Soundmanager : MonoBehaviour
{
    AudioSource Background;
    AudioSource Button_Click;
    AudioSource DragArrow;
    AudioSource ShootArrow;
    AudioSource Clock_tic;
    AudioSource fruitcut;
    AudioSource goodWordSound;
    AudioSource excellentWordSound;

    public static Soundmanager instance { get; set; }

    // Use this for initialization
    public void Awake()
    {
        // Awake runs before Start, so a copy arriving with a reloaded scene sees the first
        // instance and destroys itself before it can claim the singleton.
        if (instance != null)
            Destroy(this.gameObject);
      
    }
    void Start()
    {
        // A copy loaded again with its scene is destroyed in Awake and leaves instance to the first.
        if (instance != null)
            return;
        instance = this;
        DontDestroyOnLoad(gameObject);
        
        // Children 0 to 4 are button click, clock tick, drag, shoot and fruit cut. Children 6 to 8
        // are background, good and excellent.
        Background = transform.GetChild(6).GetComponent<AudioSource>();
        goodWordSound = transform.GetChild(7).GetComponent<AudioSource>();
        excellentWordSound = transform.GetChild(8).GetComponent<AudioSource>();



        Button_Click = transform.GetChild(0).GetComponent<AudioSource>();
        DragArrow = transform.GetChild(2).GetComponent<AudioSource>();
        ShootArrow = transform.GetChild(3).GetComponent<AudioSource>();

        Clock_tic = transform.GetChild(1).GetComponent<AudioSource>();

        fruitcut = transform.GetChild(4).GetComponent<AudioSource>();
    }

    public void BackgroundStart()
    {
        // 0 is the default, so sound stays on until the preference is set to another value.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            Background.Play();
        }
    }
    public void good_Word_Sound()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
           
            goodWordSound.Play();
        }
    }
    public void Excellent_word_Sound()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            excellentWordSound.Play();
        }
    }
    public void BackgroundStop()
    {
        Background.Stop();
    }

    public void Button_Clickbutton()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            Button_Click.Play();
        }

    }
    public void DragArrow_Sound()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            DragArrow.Play();
        }

    }
    public void ShootArrow_Sound()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            ShootArrow.Play();
        }

    }
    public void fruitcutSound()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            fruitcut.Play();
        }
    }
    public void Clock_ticButton()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            Clock_tic.Play();
        }

    }
    public void Clock_ticButtonstop()
    {
        Clock_tic.Stop();
    }

   

}
