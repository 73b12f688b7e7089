/*
 * Fires the "Games" trigger on this object's Animator, then after 0.4 seconds opens pubUrl with
 * Application.OpenURL.
 */
using UnityEngine;
using System.Collections;

public class Games : MonoBehaviour {
 public string pubUrl;
    public void OpenMarketAfterDelay()
    {
        GetComponent<Animator>().SetTrigger("Games");
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.4f);
        Application.OpenURL(pubUrl);
    }
}
