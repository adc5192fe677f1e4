/*
 * On start, reads saved progress for ten levels and updates the home screen's level buttons,
 * unlocking those stored as unlocked and showing one of four indicators for each level with a
 * nonzero stored value. It relies on HomeManager.instance already existing and on fixed child
 * positions under level_panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSelect : MonoBehaviour
{
    void Start()
    {
        // Each index i must exist in Levels, in LockLevel and under level_panel's first child, so
        // each needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
           
            // A missing key defaults to 1, so a level stays locked until 0 is stored for it;
            // unlocking makes the button opaque white and hides its lock overlay.
            if (PlayerPrefs.GetInt("LockLevelID" + i, 1) == 0)
            {
                print("level select LockLevelID----->" + i + "  --->" + PlayerPrefs.GetInt("LockLevelID" + i));
                HomeManager.instance.Levels[i].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                HomeManager.instance.LockLevel[i].SetActive(false);
            }
            // An absent or 0 value leaves the indicators untouched; 1 shows child 1, 2 shows child
            // 2, and any other value, such as 3 or a negative, shows child 3, with child 0 hidden
            // in all these cases.
            if (PlayerPrefs.GetInt("LevelStr" + i, 0) != 0)
            {
                if (PlayerPrefs.GetInt("LevelStr" + i) == 1)
                {
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(0).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(1).gameObject.SetActive(true);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(2).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(3).gameObject.SetActive(false);
                }
                else if (PlayerPrefs.GetInt("LevelStr" + i) == 2)
                {
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(0).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(1).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(2).gameObject.SetActive(true);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(3).gameObject.SetActive(false);
                }
                else
                {
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(0).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(1).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(2).gameObject.SetActive(false);
                    HomeManager.instance.level_panel.transform.GetChild(0).GetChild(i).GetChild(1).GetChild(3).gameObject.SetActive(true);
                }
            }
        }
    }

    void Update()
    {

    }
}
