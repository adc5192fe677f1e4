/*
 * Reacts to arrows and fruit reaching this object. An arrow collision shows feedback rated by
 * rotateArrow.msg and either refunds the arrow or schedules game over. It then destroys the arrow
 * and sets allowto on rotateArrow. A fruit trigger, while MainUtility's game_over_flag is 0,
 * destroys the object and counts down the level's remaining fruit in PlayerPrefs. It may then
 * spawn a replacement or end the round. Feedback hiding and the round end both run on timed
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Destroyer : MonoBehaviour
{
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public static Destroyer instance { get; set; }
    public GameObject comment;
    void OnCollisionEnter(Collision collision)
    {
        print("vbdjgvbsjdvbjkbhjk 00000000000---------> "+collision.gameObject.tag);
        if (collision.transform.tag == "Arrow")
        {
            print("msg0000=---1111111111------> " + rotateArrow.msg);
            // Example: msg 3 or higher shows Excellent, msg 2 shows Good, and 0 or 1 shows
            // nothing.
            if (rotateArrow.msg >= 3)
            {
                Soundmanager.instance.Excellent_word_Sound();
                comment.transform.GetChild(0).GetComponent<TextMesh>().text = "Excellent";
                // The label is moved to rotateArrow's commentgameobject position, then hidden
                // after one second by objectfalse.
                comment.transform.position = new Vector3(rotateArrow.instance.commentgameobject.transform.position.x, rotateArrow.instance.commentgameobject.transform.position.y, rotateArrow.instance.commentgameobject.transform.position.z);
                comment.SetActive(true);
               StartCoroutine(objectfalse());

            }
            else if (rotateArrow.msg == 2)
            {
                Soundmanager.instance.good_Word_Sound();
                comment.transform.GetChild(0).GetComponent<TextMesh>().text = "Good";
                comment.transform.position = new Vector3(rotateArrow.instance.commentgameobject.transform.position.x, rotateArrow.instance.commentgameobject.transform.position.y, rotateArrow.instance.commentgameobject.transform.position.z);
                comment.SetActive(true);
                StartCoroutine(objectfalse());

            }

            print("msg_count_flag.msg ---=-===-==-=-=-=--==--=-=--==-msg_count_flag" + PlayerPrefs.GetInt("msg_count_flag", 0) + "-------------------> bowAndArrow1.instance.no_of_arrows------> " + bowAndArrow1.instance.no_of_arrows);
            // A flag of 1 gives the arrow back. Only otherwise is an empty quiver checked, and
            // then game over follows three seconds later with no_arroe_flag set.
            if ( PlayerPrefs.GetInt("msg_count_flag",0)==1)
            {
                bowAndArrow1.instance.no_of_arrows++;
                bowAndArrow1.instance.showArrows();
            }
            else if (bowAndArrow1.instance.no_of_arrows == 0)
            {
                print("gameover ---=-===-==-=-=-=--==--=-=--==-VELMEVIA");
                StartCoroutine(TimeDelay());
                PlayerPrefs.SetInt("no_arroe_flag", 1);
            }

            bowAndArrow1.instance.showArrows();
            // Clearing the flag here means each setting of it refunds at most one arrow.
            PlayerPrefs.SetInt("msg_count_flag", 0);

            Destroy(collision.gameObject);
            
          FindObjectOfType<rotateArrow>().allowto = true;

        }
    }
    IEnumerator objectfalse()
    {
        yield return new WaitForSeconds(1);
        comment.SetActive(false);
        // Resetting msg means a later hit shows no rating unless msg is set again.
        rotateArrow.msg = 0;
    }
    void OnTriggerEnter(Collider other)
    {
        if (MainUtility.Instance.game_over_flag == 0)
        {
            if (other.gameObject.tag == "Fruit")
            {
                MainUtility.Instance.ballonList.Remove(other.gameObject);
                // The key is per level: LevelID 2 reads and writes RemainFruit_2. A missing key
                // reads 0 and so becomes -1, which the next check never treats as finished.
                PlayerPrefs.SetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID"), (PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID"))) - 1);
                print("1111111111111111111100000000000--------------" + PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")));
                if (PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")) == 0 && PlayerPrefs.GetInt("Game_modes", 0) == 1)
                {
                    PlayerPrefs.SetInt("RemainFruit_Flag", 1);

                    Destroy(other.gameObject);
                    StartCoroutine(TimeDelay());

                }
                else
                {
                    Destroy(other.gameObject);
                    // Outside mode 0, levels 1 to 3 replace each lost fruit through Spawn1.
                    if (PlayerPrefs.GetInt("Game_modes", 0) != 0)
                    {
                        if (PlayerPrefs.GetInt("LevelID", 0) > 0 && PlayerPrefs.GetInt("LevelID", 0) < 4)
                        {
                            MainUtility.Instance.Spawn1();
                        }
                    }
                }




            }
            else if (other.gameObject.tag == "Halffruit")
            {
                Destroy(other.gameObject);
                if (PlayerPrefs.GetInt("Game_modes", 0) != 0)
                {
                    if (PlayerPrefs.GetInt("LevelID", 0) > 0 && PlayerPrefs.GetInt("LevelID", 0) < 4)
                    {
                        MainUtility.Instance.Spawn1();
                    }
                }
            }
            else if (other.gameObject.tag == "Halffruit1")
            {
                Destroy(other.gameObject);
            }
        }
    }
    IEnumerator TimeDelay()
    {
        // Ends the round three seconds after the call.
        yield return new WaitForSeconds(3);
        bowAndArrow1.instance.gameState = bowAndArrow1.GameStates.over;
    }
}
