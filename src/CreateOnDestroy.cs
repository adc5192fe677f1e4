/*
 * Breaks a fruit apart: kill spawns the fruitBrack effect, then one copy of each prefab entry at
 * this position, each with a random rotation.
 */
using UnityEngine;

public class CreateOnDestroy : MonoBehaviour
{
    public GameObject[] prefab;
    public GameObject fruitBrack;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void kill()
    {
        Instantiate(fruitBrack, transform.position, Random.rotation);
        int valu = 0;
        foreach (GameObject item in prefab)
        {

            GameObject gob = Instantiate(item, transform.position, Random.rotation);
            if (gob.GetComponent<Rigidbody>())
            {
                // Random.onUnitSphere plus Vector3.up gives a launch speed from 0 to 2, biased
                // upward.
                gob.GetComponent<Rigidbody>().velocity = Random.onUnitSphere + Vector3.up;
                gob.GetComponent<Rigidbody>().AddTorque(Random.onUnitSphere * 1f, ForceMode.Impulse);
            }
            if (PlayerPrefs.GetInt("Game_modes", 0) == 1 && PlayerPrefs.GetInt("LevelID", 0) > 0 && PlayerPrefs.GetInt("LevelID", 0) < 4)
            {
                
                    // valu counts only pieces spawned in mode 1 levels 1 to 3, so the copy of the
                    // second prefab entry is tagged Halffruit1.
                    if (valu == 1)
                    {
                        gob.tag = "Halffruit1";
                    }
                    valu++;
             }
        }
    }
}       
