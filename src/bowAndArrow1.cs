/*
 * Runs a single bow. While the mouse is held, it aims the bow and pulls the string toward the ray
 * hit point. On release it launches the current arrow with a Rigidbody velocity change, then
 * spawns the next one until the arrow count runs out. Update drives everything from gameState and
 * is gated by MainUtility.Instance.game_over_flag; once the over state sets that flag to 1, Update
 * does nothing further. At round end the score is graded against per-level bands, stars and unlock
 * flags are written to PlayerPrefs, and one result panel is shown. A failed round can open a timed
 * ShowVideoAddDailog; the watchVideoSuccess and Temp_TotalScore keys let the next Start resume
 * with one arrow and the saved score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Expects bowString, arrowPrefab (with a rotateArrow component), PauseBun, best and the dialog
/// objects to be assigned in the Inspector, since Start uses them without checks. The result
/// dialogs are read by child index below, so their hierarchies must keep that layout.
/// </summary>
public class bowAndArrow1 : MonoBehaviour
{
    /// <summary>
    /// Reused by prepareArrow every frame; only the x and y of the hit point are read.
    /// </summary>
    private Ray mouseRay1;
    private RaycastHit rayHit;
    /// <summary>
    /// World x and y of the last raycast hit. The hit's z is ignored, so aiming works in the XY
    /// plane.
    /// </summary>
    private float posX;
    private float posY;
    public GameObject bowString;
    /// <summary>
    /// The arrow currently on the bow. After a shot it still refers to the flying arrow until
    /// createArrow replaces it.
    /// </summary>
    private GameObject arrow;
    private int count_arrow;

    public GameObject arrowPrefab;
    public GameObject gameManager;
    public GameObject risingText;
    public GameObject target;
    public GameObject gameOverTXT;
    public GameObject gameoverdailog2;
    public GameObject gamecomplete_after10;
    public GameObject congoDailog;
    public GameObject ShowVideoAddDailog;
    public GameObject loadingScreen;
    /// <summary>
    /// Only menu, game and over have behaviour in Update; instructions and hiscore leave the frame
    /// idle.
    /// </summary>
    public enum GameStates
    {
        menu,
        instructions,
        game,
        over,
        hiscore
    }

    /// <summary>
    /// Start sets this to game regardless of the Inspector value.
    /// </summary>
    public GameStates gameState = GameStates.game;
    /// <summary>
    /// Three local-space string points: top, middle and bottom. Only the middle one moves, through
    /// stringPullout.
    /// </summary>
    private List<Vector3> bowStringPosition;
    private LineRenderer bowStringLinerenderer;
    /// <summary>
    /// Base local x for the arrow on the string. prepareArrow places the arrow at arrowStartX -
    /// length + 0.8, which is 1.5 at zero draw and 0.5 at full draw.
    /// </summary>
    private float arrowStartX;
    /// <summary>
    /// Middle string point when the string is not drawn. It equals bowStringPosition[1], so
    /// resetting stringPullout to it snaps the string straight.
    /// </summary>
    private Vector3 stringRestPosition = new Vector3(-0.59f, 0, 2f);
    /// <summary>
    /// Draw amount from prepareArrow, clamped to [0, 1]; shootArrow multiplies it into the launch
    /// speed.
    /// </summary>
    private float length;
    /// <summary>
    /// True from the moment the current arrow is launched until createArrow spawns the next one.
    /// While it is true, prepareArrow stops aiming.
    /// </summary>
    private bool arrowShot = false;
    /// <summary>
    /// Set by prepareArrow during a press and cleared by shootArrow and createArrow; a mouse
    /// release shoots only while it is true.
    /// </summary>
    private bool arrowPrepared = false;
    /// <summary>
    /// Current middle vertex of the string, drawn each frame by drawBowString.
    /// </summary>
    private Vector3 stringPullout;
    public Button PauseBun;

    /// <summary>
    /// Arrows left. Start keeps the Inspector value unless it is resuming a round (then 1), and
    /// resetGame sets it to 10. createArrow spawns only while it is at least 1, unless the
    /// if_arrowis1 key is 1.
    /// </summary>
    public int no_of_arrows;
    public GameObject[] arrowsImg;
    /// <summary>
    /// Round score kept as a float. Grading compares the raw float, but every stored or displayed
    /// value uses Mathf.FloorToInt. For example, 30.5 falls in level 1's one-star band while the
    /// stored best becomes 30.
    /// </summary>
    public float local_Score;
    public int score;
    public int speed = 10;
    public Text best;
    /// <summary>
    /// Limits the drag sound to once per arrow; createArrow clears it.
    /// </summary>
    private bool stringPullSoundPlayed;
    /// <summary>
    /// Result of grading in the over state. It picks the star panels or the failure path, and
    /// gameCompletedailog reads it.
    /// </summary>
    bool levelcomplete;
    int k;
    /// <summary>
    /// Assigned in Start rather than Awake, so a script that reads it before this component's first
    /// Start sees null or an older object.
    /// </summary>
    public static bowAndArrow1 instance { get; set; }
    /// <summary>
    /// Restarts a round with normal time scale, ten arrows and zero score. GameObject.Find only
    /// sees active objects, and arrows from createArrow keep the name "arrow" after they are shot.
    /// So while any such object is active, no new arrow is made here.
    /// </summary>
    public void resetGame()
    {

        Time.timeScale = 1.0f;
        no_of_arrows = 10;
        score = 0;
        local_Score = 0;
        MainUtility.Instance.localScoreTXT.text = local_Score.ToString();
        if (GameObject.Find("arrow") == null)
        {
            createArrow();
        }
    }




    // Use this for initialization
    void Start()
    {
        instance = this;
        gameState = GameStates.game;
        // All three result panels start hidden; the over state shows one of them.
        gameOverTXT.SetActive(false);
        gameoverdailog2.SetActive(false);
        gamecomplete_after10.SetActive(false);
        // Resets the no_arroe_flag key to 0 at each Start.
        PlayerPrefs.SetInt("no_arroe_flag", 0);
        PauseBun.interactable = true;
      // Mode 1 shows the best score of the selected level, stored under YourbestScore plus LevelID
      // (for example YourbestScore3 for level 3). Any other mode uses YourbestScore0. A stored
      // value of 0 or below is shown as 0.
      if(PlayerPrefs.GetInt("Game_modes", 0) == 1)
        {
            levelcomplete = false;
            if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) > 0)
            {
                best.text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0).ToString();
            }
            else
            {
                best.text = (0).ToString();
            }
        }
        else
        {
            levelcomplete = false;
            if (PlayerPrefs.GetInt("YourbestScore" + 0, 0) > 0)
            {
                best.text = PlayerPrefs.GetInt("YourbestScore" + 0, 0).ToString();
            }
            else
            {
                best.text = (0).ToString();
            }
        }

        


        // When watchVideoSuccess is 1, the round resumes with one arrow and the total that
        // gameCompletedailog saved in Temp_TotalScore plus LevelID, so the score continues from
        // the failed total instead of zero.
        if (PlayerPrefs.GetInt("watchVideoSuccess", 0) == 1)
        {
            no_of_arrows = 1;
            MainUtility.Instance.localScoreTXT.text = PlayerPrefs.GetInt("Temp_TotalScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
            local_Score = PlayerPrefs.GetInt("Temp_TotalScore" + PlayerPrefs.GetInt("LevelID", 0));
            print("temp0000000000000===  if ====> " + local_Score);
        }
        else
        {
            
            // Otherwise the saved total for this level is cleared, so a later resume cannot pick
            // up an old score.
            PlayerPrefs.SetInt("Temp_TotalScore" + PlayerPrefs.GetInt("LevelID", 0), 0);

            local_Score = 0;
            MainUtility.Instance.localScoreTXT.text = local_Score.ToString(); ;
        }



        // Gives arrow a non-null value before createArrow runs. createArrow spawns nothing when
        // no_of_arrows is below 1 and if_arrowis1 is not 1.
        arrow = new GameObject();

        createArrow();

        showArrows();

        // bowString must not already have a LineRenderer, because a GameObject holds only one
        // renderer and AddComponent would then fail. drawBowString fetches this component again
        // each frame.
        bowStringLinerenderer = bowString.AddComponent<LineRenderer>();
        bowStringLinerenderer.SetVertexCount(3);
        bowStringLinerenderer.SetWidth(0.05f, 0.05f);
        bowStringLinerenderer.useWorldSpace = false;
        bowStringLinerenderer.material = Resources.Load("Textures/bowStringMaterial") as Material;

        // The top and bottom points are fixed at y 1.9 and -1.9, and the middle starts at the rest
        // position (-0.59, 0, 2), all in local space.
        bowStringPosition = new List<Vector3>();
        bowStringPosition.Add(new Vector3(-0.59f, 1.9f, 2f));
        bowStringPosition.Add(new Vector3(-0.59f, 0, 2f));
        bowStringPosition.Add(new Vector3(-0.59f, -1.9f, 2f));

        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        bowStringLinerenderer.SetPosition(1, bowStringPosition[1]);
        bowStringLinerenderer.SetPosition(2, bowStringPosition[2]);

        // Together with the 0.8 offset in prepareArrow, this puts a resting arrow at local x 1.5.
        arrowStartX = 0.7f;
        // The string starts straight.
        stringPullout = stringRestPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing runs once game_over_flag is 1. The over branch sets that flag, so grading
        // happens once as long as the flag stays 1.
        if (MainUtility.Instance.game_over_flag == 0)
        {


            switch (gameState)
            {
                case GameStates.menu:
                    {
                        // Escape quits the application only in the menu state, which showMenu
                        // switches to.
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            Application.Quit();
                        }
                    }

                    break;
                case GameStates.game:
                    {
                        //Input Part
                        showScore();

                        // Holding the primary button aims only when no UI object is selected in
                        // the EventSystem, so presses that select a button do not pull the string.
                        // The pause button is disabled while drawing and re-enabled on release.
                        if (Input.GetMouseButton(0) && !EventSystem.current.currentSelectedGameObject)
                        {
                            PauseBun.interactable = false;
                            if (!stringPullSoundPlayed)
                            {
                                Soundmanager.instance.DragArrow_Sound();
                                stringPullSoundPlayed = true;
                            }
                            prepareArrow();
                        }

                        // A release fires only if prepareArrow ran during this press and arrows
                        // remain.
                        if (Input.GetMouseButtonUp(0) && arrowPrepared)
                        {
                            PauseBun.interactable = true;
                            print("no of arrow--- 0000000000000000000000000000000000000000--- > " + no_of_arrows);
                            if (no_of_arrows > 0)
                            {
                               
                                // Last arrow: it is shot and counted down at once, with no
                                // replacement and no move to the bow's parent as Wait does.
                                // Example: with 2 arrows, the first release goes through Wait
                                // (count becomes 1 and a new arrow spawns), and the next release
                                // lands here and leaves 0.
                                if (no_of_arrows <= 1)
                                {
                                    print("no of arrow--- /////////////////////////////////////--- > " + no_of_arrows);
                                    
                                    shootArrow();
                                    no_of_arrows--;
                                  
                                }
                                else
                                {
                                    // With more than one arrow left, the count drops and the next
                                    // arrow is made one frame later in Wait, after the launched
                                    // arrow already has its Rigidbody.
                                    shootArrow();
                                    StartCoroutine(Wait());
                                }
                            }
                        }

                        // Redrawn every game frame, so the string follows stringPullout, including
                        // the snap back after shootArrow.
                        drawBowString();

                    }
                    break;
                case GameStates.instructions:
                    {
                    }
                    break;
                case GameStates.over:

                    {
                        // Runs once: it stops the background sound and sets game_over_flag, which
                        // makes later Updates skip everything.
                        Soundmanager.instance.BackgroundStop();
                        MainUtility.Instance.game_over_flag = 1;
                        print("Game_modes-----------------Game_modes-----------------. > " + PlayerPrefs.GetInt("Game_modes", 0));
                        print("level id----------------------------------------------. > " + PlayerPrefs.GetInt("LevelID", 1));
                        // Mode 1 grades local_Score against per-level bands. Levels 1 to 4 use 21,
                        // 31 and 36; level 5 uses 41, 51 and 56; level 6 uses 51, 66 and 76;
                        // levels 7 and 8 use 71, 86 and 96; level 9 uses 91, 106 and 116; level 10
                        // uses 101, 121 and 141. A score below the first bound fails, and each
                        // bound reached adds one star, stored as 1 to 3.
                        if (PlayerPrefs.GetInt("Game_modes", 0) == 1)
                        {
                            // Passing writes LockLevelID plus LevelID as 0, and the star count
                            // under LevelStr plus LevelID minus 1. For example, level 2 with 33
                            // points stores LockLevelID2 = 0 and LevelStr1 = 2. A LevelID outside
                            // 1 to 10 matches no branch and leaves levelcomplete unchanged.
                            if (PlayerPrefs.GetInt("LevelID", 1) == 1)
                            {
                                // Example for level 1: 20.5 fails, 21 up to under 31 gives one
                                // star, 31 up to under 36 gives two, and 36 or more gives three.
                                if (local_Score < 21)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 31 && local_Score >= 21)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 36 && local_Score >= 31)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 36)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 2)
                            {
                                // Same bands as level 1.
                                if (local_Score < 21)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 31 && local_Score >= 21)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 36 && local_Score >= 31)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);

                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 36)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 3)
                            {
                                // Same bands as level 1.
                                if (local_Score < 21)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 31 && local_Score >= 21)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 36 && local_Score >= 31)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 36)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 4)
                            {
                                // Same bands as level 1.
                                if (local_Score < 21)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 31 && local_Score >= 21)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 36 && local_Score >= 31)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 36)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 5)
                            {
                                // Level 5 raises the pass mark to 41, with two stars from 51 and
                                // three from 56.
                                if (local_Score < 41)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 51 && local_Score >= 41)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 56 && local_Score >= 51)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 56)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 6)
                            {
                                // Level 6 bands are wider: pass at 51, two stars from 66, three
                                // from 76.
                                if (local_Score < 51)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 66 && local_Score >= 51)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 76 && local_Score >= 66)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 76)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 7)
                            {
                                // Level 7 passes at 71, with two stars from 86 and three from 96.
                                if (local_Score < 71)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 86 && local_Score >= 71)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 96 && local_Score >= 86)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 96)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 8)
                            {
                                // Same bands as level 7.
                                if (local_Score < 71)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 86 && local_Score >= 71)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 96 && local_Score >= 86)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 96)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 9)
                            {
                                // Level 9 passes at 91, with two stars from 106 and three from
                                // 116.
                                if (local_Score < 91)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 106 && local_Score >= 91)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 116 && local_Score >= 106)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 116)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LockLevelID" + PlayerPrefs.GetInt("LevelID", 0), 0);
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }
                            else if (PlayerPrefs.GetInt("LevelID", 1) == 10)
                            {
                                // Level 10 stores only the star count; no LockLevelID key is
                                // written for it.
                                if (local_Score < 101)
                                {
                                    levelcomplete = false;
                                }
                                else if (local_Score < 121 && local_Score >= 101)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 1);
                                }
                                else if (local_Score < 141 && local_Score >= 121)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 2);
                                }
                                else if (local_Score >= 141)
                                {
                                    levelcomplete = true;
                                    PlayerPrefs.SetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1)), 3);
                                }
                            }


                            // Level 10 shows gamecomplete_after10 together with a three-second
                            // congoDailog; other levels show gameOverTXT. Both fill stars from the
                            // LevelStr value just written.
                            if (levelcomplete)
                            {
                                if (PlayerPrefs.GetInt("LevelID", 1) == 10)
                                {
                                    
                                    // Child 0 of each panel holds the texts: its child 2 gets this
                                    // round's floored score, and its child 1 gets the stored best.
                                    gamecomplete_after10.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    // The best is replaced only when the floored score beats it.
                                    // For example, best 30 and score 33.7 store 33, while a tie
                                    // leaves the best unchanged. Both branches show the same
                                    // current score; only the PlayerPrefs write differs.
                                    if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
                                    {
                                        PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                                        gamecomplete_after10.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    else
                                    {
                                        gamecomplete_after10.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    // Read after the possible write, so it shows the new best when
                                    // one was just set.
                                    gamecomplete_after10.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
                                    gamecomplete_after10.gameObject.SetActive(true);
                                    StartCoroutine(setStars(gamecomplete_after10));
                                    StartCoroutine(displayCongoDailog());
                                }
                                else
                                {
                                    // Same best-score update as for level 10, shown on
                                    // gameOverTXT.
                                    gameOverTXT.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
                                    {
                                        PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                                        gameOverTXT.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    else 
                                    {
                                        gameOverTXT.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    gameOverTXT.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
                                    gameOverTXT.SetActive(true);
                                    StartCoroutine(setStars(gameOverTXT));
                                }
                            }
                            else
                            {
                                // A failed round with a "RemainFruit_" value of 0 for this level
                                // goes straight to the game-over panel. Any other value goes
                                // through gameCompletedailog, which can offer the video.
                                if (PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")) == 0)
                                {
                                    print("*********velmevia*************************YourbestScore***************************==>" + PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)));
                                    // Same best-score update, shown directly on gameoverdailog2
                                    // without ShowVideoAddDailog.
                                    if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
                                    {
                                        PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                                        gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    else
                                    {
                                        gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
                                    }
                                    gameoverdailog2.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
                                    gameoverdailog2.gameObject.SetActive(true);
                                }
                                else
                                {
                                    gameCompletedailog();
                                }
                            }
                        }
                        else
                        {
                            // Any mode other than 1 is never graded. The round always counts as
                            // not complete and goes to gameCompletedailog, which in mode 0 can
                            // also report to the leaderboard.
                            levelcomplete = false;
                            gameCompletedailog();
                         
                        }
                    }
                    break;
                case GameStates.hiscore:
                    {
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Runs one frame after the release, since WaitForSeconds(0) still yields until the next frame.
    /// The launched arrow moves to the bow's parent so it no longer turns with the bow. Then the
    /// count drops and createArrow spawns the next arrow if any remain. Until this runs,
    /// no_of_arrows still includes the arrow in flight.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.0f);
        arrow.transform.parent = this.transform.parent;
        no_of_arrows--;
        createArrow();
    }

    /// <summary>
    /// Shows congoDailog for three seconds of scaled time, alongside the level 10 result panel.
    /// </summary>
    IEnumerator displayCongoDailog()
    {
        congoDailog.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        congoDailog.SetActive(false);
    }

    /// <summary>
    /// Handles a round that was not passed. With watchVideoSuccess at 1, it goes straight to
    /// gameoverdailog2 and, in mode 0, sends the YourbestScore0 value to the leaderboard. Otherwise
    /// it records the best, may save the floored score for a resume, and opens ShowVideoAddDailog
    /// with its countdown.
    /// </summary>
    private void gameCompletedailog()
    {
        print("Obj-----> " + gameoverdailog2.name);
        if (PlayerPrefs.GetInt("watchVideoSuccess", 0) == 1)
        {
            print("**********************************YourbestScore***************************==>" + PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)));
            if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
            {
                PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
            }
            else
            {
                gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
            }
            gameoverdailog2.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
            gameoverdailog2.gameObject.SetActive(true);
            // Mode 0 reads the YourbestScore0 key, the same key Start shows for that mode.
            if (PlayerPrefs.GetInt("Game_modes", 0) == 0)
            {
                GoogleMobileAdsDemoScript1.AddScoreToLeaderboard("LEADERBOARD_ID_PLACEHOLDER", PlayerPrefs.GetInt("YourbestScore0"));
            }
        }
        else
        {
            // Resets OnlyOnceTimeCall to 0 before ShowVideoAddDailog opens.
            PlayerPrefs.SetInt("OnlyOnceTimeCall", 0);
            print("**********************************YourbestScore***************************==>" + PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)));
            if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
            {
                PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
            }
            else
            {
                gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
            }
            if (!levelcomplete)
            {
                // Saved only while watchVideoSuccess is 0; Start reads it back when
                // watchVideoSuccess is later 1. For example, a floored 18 on level 4 stores
                // Temp_TotalScore4 = 18.
                if (PlayerPrefs.GetInt("watchVideoSuccess", 0) == 0)
                {
                    PlayerPrefs.SetInt("Temp_TotalScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
                }
            }
            gameoverdailog2.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
            // Started by name so that showVideoAdd can stop it with StopCoroutine("StartTimer"). A
            // coroutine started from an IEnumerator cannot be stopped by that string.
            ShowVideoAddDailog.SetActive(true);
            StartCoroutine("StartTimer");
            print("gameover--------> " + MainUtility.Instance.game_over_flag);
        }
    }
    /// <summary>
    /// Button handler that stops the tick sound and the countdown before the countdown can open
    /// gameoverdailog2. It then hides ShowVideoAddDailog, shows loadingScreen, and runs the
    /// checkInternetConnection222 coroutine of GoogleMobileAdsDemoScript1.Instance on this
    /// component.
    /// </summary>
    public void showVideoAdd()
    {
        Soundmanager.instance.Button_Clickbutton();
        Soundmanager.instance.Clock_ticButtonstop();
        ShowVideoAddDailog.SetActive(false);
        StopCoroutine("StartTimer");
        loadingScreen.SetActive(true);
        StartCoroutine(GoogleMobileAdsDemoScript1.Instance.checkInternetConnection222());
    }
    /// <summary>
    /// Counts down the dialog's fill image (child 1, then its child 1) by 0.0018 per 0.01 s wait.
    /// From a full fill of 1 that is about 556 steps, and each wait lasts at least one frame, so at
    /// 60 frames a second it takes around nine seconds. fillAmount is clamped at 0, which ends the
    /// loop. The dialog is then hidden and gameoverdailog2 shows the score and best.
    /// </summary>
    public IEnumerator StartTimer()
    {
        Soundmanager.instance.Clock_ticButton();
        while (ShowVideoAddDailog.transform.GetChild(1).GetChild(1).GetComponent<Image>().fillAmount > 0)
        {
            yield return new WaitForSeconds(0.01f);
            ShowVideoAddDailog.transform.GetChild(1).GetChild(1).GetComponent<Image>().fillAmount -= 0.0018f;
        }
        ShowVideoAddDailog.SetActive(false);
        // gameCompletedailog has already stored any new best, so this normally just rewrites the
        // same texts.
        if (PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), 0) < Mathf.FloorToInt(local_Score))
        {
            PlayerPrefs.SetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0), Mathf.FloorToInt(local_Score));
            gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
        }
        else
        {
            gameoverdailog2.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = Mathf.FloorToInt(local_Score).ToString();
        }
        gameoverdailog2.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("YourbestScore" + PlayerPrefs.GetInt("LevelID", 0)).ToString();
        Soundmanager.instance.Clock_ticButtonstop();
       gameoverdailog2.gameObject.SetActive(true);
    }
    /// <summary>
    /// Skip handler. Setting the fill to zero makes a running StartTimer leave its loop on its next
    /// check, after which it hides the dialog and refreshes gameoverdailog2. The panel is also
    /// shown right away, in either mode.
    /// </summary>
    public void setfillAmount_1()
    {
        Soundmanager.instance.Clock_ticButtonstop();
        ShowVideoAddDailog.transform.GetChild(1).GetChild(1).GetComponent<Image>().fillAmount = 0;
        if (PlayerPrefs.GetInt("Game_modes", 0) == 1)
        {
            gameoverdailog2.SetActive(true);
        }
        else
        {
            gameoverdailog2.SetActive(true);
        }
    }

    /// <summary>
    /// Animates a result panel's stars from the LevelStr value for the current level. Children 1 to
    /// 3 each hold a star whose child 0 image fills by 0.05 every 0.01 s, about 20 steps from
    /// empty. Three stars fill children 1, 2 and 3 in order; two fill 1 and 2; one fills only child
    /// 2. fillAmount is clamped at 1, so each loop ends, and a star that is already full is passed
    /// over.
    /// </summary>
    IEnumerator setStars(GameObject obj)
    {   
        print("kbdjkgnb   mbvdb  djkbgj nb snbfg jk -------> "+ PlayerPrefs.GetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1))));
        if (PlayerPrefs.GetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0)-1))) == 3)
        {
            while (obj.transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }

            while (obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }

            while (obj.transform.GetChild(3).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(3).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }
        }
        else if (PlayerPrefs.GetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0)-1))) == 2)
        {
            while (obj.transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }

            while (obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }
        }
        else if(PlayerPrefs.GetInt("LevelStr" + ((PlayerPrefs.GetInt("LevelID", 0) - 1))) == 1)
        {
            while (obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount < 1)
            {
                yield return new WaitForSeconds(0.01f);
                obj.transform.GetChild(2).GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
            }
        }
    }

    /// <summary>
    /// Only the top and middle vertices are rewritten; the bottom keeps the value set in Start.
    /// </summary>
    public void drawBowString()
    {
        bowStringLinerenderer = bowString.GetComponent<LineRenderer>();
        bowStringLinerenderer.SetPosition(0, bowStringPosition[0]);
        bowStringLinerenderer.SetPosition(1, stringPullout);
    }

    public void showScore()
    {
    }

    /// <summary>
    /// Writes the arrow count to MainUtility.Instance.ArrowCount; within this class it is called
    /// from Start.
    /// </summary>
    public void showArrows()
    {
        MainUtility.Instance.ArrowCount.text = no_of_arrows.ToString();
    }

    /// <summary>
    /// Spawns the next arrow when at least one remains, or whenever the if_arrowis1 key is 1, even
    /// at zero arrows. The prefab is placed at the bow's world position before parenting, and
    /// assigning parent keeps that world position. It then gets a 0.9 local scale, and
    /// rotateArrow.setBow receives this bow. The name "arrow" is what resetGame searches for.
    /// Clearing arrowShot, arrowPrepared and the sound flag readies the next draw.
    /// </summary>
    public  void createArrow()
    {
        print("no_of_arrows------0.0.0.0.0.0.0->" + no_of_arrows+"this.transform.childCount----------------------------------------- > " + this.transform.childCount);
        if (no_of_arrows >= 1)
        {
            print("velmevia=====================================================================================================================================>" + no_of_arrows);
            stringPullSoundPlayed = false;
            arrow = Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            arrow.name = "arrow";
            arrow.transform.localPosition = transform.position + new Vector3(0, 0, 0);
            arrow.transform.localRotation = transform.localRotation;
            arrow.transform.parent = transform;
            arrow.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            arrow.GetComponent<rotateArrow>().setBow(this.gameObject);
            arrowShot = false;
            arrowPrepared = false;
        }
        else if (PlayerPrefs.GetInt("if_arrowis1", 0) == 1)
        {
            stringPullSoundPlayed = false;
            arrow = Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            arrow.name = "arrow";
            arrow.transform.localPosition = transform.position + new Vector3(0, 0, 0);
            arrow.transform.localRotation = transform.localRotation;
            arrow.transform.parent = transform;
            arrow.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            arrow.GetComponent<rotateArrow>().setBow(this.gameObject);
            arrowShot = false;
            arrowPrepared = false;
        }

    }

    /// <summary>
    /// Launches only an arrow that has no Rigidbody yet, so a second call on the same arrow only
    /// resets the string. The velocity change points along the bow's local x axis rotated by the
    /// bow's rotation. Its size is length times 25 at normal time scale, times 37 for time scale
    /// above 0.5 and below 0.85, and times 50 at 0.5 or less. Example: full draw at time scale 1
    /// gives 25 units per second, and length 0.4 gives 10.
    /// </summary>
    public void shootArrow()
    {
        if (arrow.GetComponent<Rigidbody>() == null)
        {

            Soundmanager.instance.ShootArrow_Sound();
            arrowShot = true;
            arrow.AddComponent<Rigidbody>();
            if (Time.timeScale <= .5)
            {
                arrow.GetComponent<Rigidbody>().AddForce(Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z)) * new Vector3(50 * length, 0, 0), ForceMode.VelocityChange);
            }
            else if ((Time.timeScale > .5) && (Time.timeScale < .85))
            {
                arrow.GetComponent<Rigidbody>().AddForce(Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z)) * new Vector3(37 * length, 0, 0), ForceMode.VelocityChange);
            }
            else
            {
                arrow.GetComponent<Rigidbody>().AddForce(Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z)) * new Vector3(25 * length, 0, 0), ForceMode.VelocityChange);
            }
        }
        // Clearing arrowPrepared stops further releases from firing until the next press, and the
        // string returns to rest.
        arrowPrepared = false;
        stringPullout = stringRestPosition;
    }

    /// <summary>
    /// Aims from the mouse ray's hit point. If nothing is hit within 1000 units, or the arrow is
    /// already shot, the bow is left as it is, but arrowPrepared still becomes true.
    /// </summary>
    public void prepareArrow()
    {

        mouseRay1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        
       

            if (Physics.Raycast(mouseRay1, out rayHit, 1000) && !arrowShot)
        {
            posX = rayHit.point.x;
            posY = rayHit.point.y;

            Vector2 v1;
            // Hit points to the right of x = -4 are treated as x = -4, so only the vertical offset
            // still steers. Example: bow at (-6, 0) and hit at (-7, -1) give v1 = (1, 1), angle 45
            // and length 1.41, clamped to 1. A hit at (0, -1) uses x = -4, giving v1 = (-2, 1) and
            // an angle of about 153, clamped to 90.
            if (posX <= -4)
            {
                v1 = new Vector2((transform.position.x - posX), (transform.position.y - posY));
            }
            else
            {
                v1 = new Vector2((transform.position.x - -4), (transform.position.y - posY));
            }

            // The angle is clamped to [-30, 90] degrees and applied around z to both the bow and
            // the arrow.
            float a = Mathf.Atan2(v1.y, v1.x) * Mathf.Rad2Deg;
            a = Mathf.Clamp(a, -30, 90);
            transform.eulerAngles = new Vector3(0, 0, a);
            arrow.transform.eulerAngles = new Vector3(0, 0, a);
            // Draw length is the bow-to-point distance, capped at 1. At full draw the string's
            // middle goes to x = -1.44 and the arrow to local x 0.5; at zero draw they sit at
            // -0.44 and 1.5.
            length = v1.magnitude / 1f;
            length = Mathf.Clamp(length, 0, 1);
            stringPullout = new Vector3(-(0.44f + length), 0, 2f);
            Vector3 bowPos = arrow.transform.localPosition;
            bowPos.x = arrowStartX - length + 0.8f;
            arrow.transform.localPosition = bowPos;
        }
        arrowPrepared = true;
    }

    /// <summary>
    /// Only switches the state; arrows and score are not reset here.
    /// </summary>
    public void startGame()
    {
        gameState = GameStates.game;
    }

    /// <summary>
    /// Switches to the menu state and resets the round, which also creates an arrow if no active
    /// object named arrow exists.
    /// </summary>
    public void showMenu()
    {
        gameState = GameStates.menu;
        resetGame();
    }
}
