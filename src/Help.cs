/*
 * Opens the help panel on Start until HelpViewed, called from the UI, stores the viewed flag in
 * PrefsManager.
 */
using UnityEngine;

public class Help : MonoBehaviour
{

    public GameObject panelHelp;

    void Start()
    {
          if(!PrefsManager.HelpViewed){
            panelHelp.SetActive(true);
        }
        
    }

  
    public void HelpViewed(){
        PrefsManager.HelpViewed = true;
    }
}
