/*
 * After a one-second delay, fills the Image on each of the first three children in turn, adding
 * 0.05 to its fill amount per short wait until it reaches full before the next child starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnFilled : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1);

        // Each step waits at least 0.01 seconds, in practice at least one frame, so a child that
        // starts empty takes about 20 steps to fill.
        while (transform.GetChild(0).GetComponent<Image>().fillAmount < 1)
        {
            yield return new WaitForSeconds(0.01f);
            transform.GetChild(0).GetComponent<Image>().fillAmount += 0.05f;
        }
        while (transform.GetChild(1).GetComponent<Image>().fillAmount < 1)
        {
            yield return new WaitForSeconds(0.01f);
            transform.GetChild(1).GetComponent<Image>().fillAmount += 0.05f;
        }
        while (transform.GetChild(2).GetComponent<Image>().fillAmount < 1)
        {
            yield return new WaitForSeconds(0.01f);
            transform.GetChild(2).GetComponent<Image>().fillAmount += 0.05f;
        }
    }
}
