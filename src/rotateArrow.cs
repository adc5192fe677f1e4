/*
 * Turns a flying arrow to point along its velocity, scores the fruit it passes through, and fades
 * out and respawns after a hit. OnTriggerEnter updates the shared score on bowAndArrow1 and
 * MainUtility and counts hits in the static msg. It also drives the last-arrow and level-over
 * rules through PlayerPrefs. Once collisionOccurred is set, Update fades the material, asks the
 * bow given to setBow for a new arrow, and then destroys this one.
 */
using UnityEngine;
using System.Collections;

public class rotateArrow : MonoBehaviour
{
    bool collisionOccurred;
    public GameObject arrowHead;
    public  GameObject risingText;
    public GameObject bow;
    public Color color = Color.white;

    public AudioClip targetHit;
    public bool allowto = true;

    private float alpha;
    private float life_loss;
    public static rotateArrow instance { get; set; }
    public static int msg = 0;
    public GameObject commentgameobject;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("lastArrowcreate_flag", 0);

        instance = this;
        float totalTime = 2f;
        // Alpha drops by 0.5 per second, so a fade from 1 to 0 takes two seconds.
        life_loss = 1f / totalTime;
        alpha = 1;
     
        // msg is static, so each new arrow resets the hit count that all arrows share.
        msg = 0;



        commentgameobject = GameObject.Find("msgposition");
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.GetComponent<Rigidbody>() != null && GetComponent<Rigidbody> ().velocity != Vector3.zero)
		{
            Vector3 vel = GetComponent<Rigidbody>().velocity;
            // Pitch comes from the vertical and horizontal speed, and yaw from the depth speed. A
            // velocity of (1, 1, 0) gives angleX 45 and angleY 0, so the arrow tilts 45 degrees
            // upward.
            float angleX = Mathf.Atan2 (vel.y, vel.x) * Mathf.Rad2Deg;
			float angleY = Mathf.Atan2 (vel.z, vel.x) * Mathf.Rad2Deg;
  
            transform.eulerAngles = new Vector3(0, -angleY, angleX);
		}

        // destroy arrow after animation
        if (collisionOccurred)
        {
            alpha -= Time.deltaTime * life_loss; //can adjust rate as needed
            GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, alpha);

            if (alpha <= 0)
            {
                bow.GetComponent<bowAndArrow1>().createArrow();
                Destroy(this.gameObject);

            }
        }
    }

    public void setBow(GameObject _bow)
    {
        bow = _bow;
    }
    void OnTriggerEnter(Collider other)
    {
        print("dfhosdfsjgo----" + other.gameObject.tag);
        if (allowto && other.gameObject.tag == "Fruit")
        {
            Soundmanager.instance.fruitcutSound();
            bowAndArrow1.instance.local_Score++;
            MainUtility.Instance.localScoreTXT.text = bowAndArrow1.instance.local_Score.ToString();
           
            msg++;
            PlayerPrefs.SetInt("msg_count_flag", 1);
            // Only the second hit moves the comment object to the fruit's position.
            if (msg == 2)
            {
                commentgameobject.transform.position = other.gameObject.GetComponent<Transform>().position;
            }
            
            print("msg0000=---------> " + msg);
            other.gameObject.GetComponent<CreateOnDestroy>().kill();
            MainUtility.Instance.ballonList.Remove(other.gameObject);



            // When no arrows remain, one extra arrow is created. lastArrowcreate_flag allows this
            // only once until the next arrow's Start resets it.
            if (msg > 0 && bowAndArrow1.instance.no_of_arrows == 0 && PlayerPrefs.GetInt("lastArrowcreate_flag", 0) == 0)
            {
                PlayerPrefs.SetInt("lastArrowcreate_flag", 1);
                PlayerPrefs.SetInt("if_arrowis1", 1);
                bowAndArrow1.instance.createArrow();
                print("msg---------? > " + msg + " if_arrowis1-------------------------------------------------------> " + PlayerPrefs.GetInt("if_arrowis1", 1));
            }

          

            // Decrements the current level's remaining-fruit count, for example RemainFruit_3 from
            // 1 to 0. Reaching 0 ends the game when Game_modes is 1.
            PlayerPrefs.SetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID"), PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")) - 1);
            print("1111111111111111111100000000000--------------" + PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")));

            if(PlayerPrefs.GetInt("RemainFruit_" + PlayerPrefs.GetInt("LevelID")) == 0 && PlayerPrefs.GetInt("Game_modes", 0) == 1)
            {
                print("hhhhhhhhhhhhhhhhhhhhhhhhhhhh--------------");
                PlayerPrefs.SetInt("RemainFruit_Flag", 1);
                bowAndArrow1.instance.gameState = bowAndArrow1.GameStates.over;
            }
          


            Destroy(other.gameObject);

        }
    }

    /// <summary>
    /// When started as a coroutine, ends the game after three seconds.
    /// </summary>
    IEnumerator TimeDelay()
    {
        yield return new WaitForSeconds(3f);
        bowAndArrow1.instance.gameState = bowAndArrow1.GameStates.over;
    }
    
}
