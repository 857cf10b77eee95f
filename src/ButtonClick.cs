/*
 * Toggles the saved language between "zh" and "en" on click. A missing or unknown value switches
 * to "zh". The result is saved to PlayerPrefs and pushed to LocalizationManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClick : MonoBehaviour {
	
    public void onChangeLangClick()
    {
        string lang = PlayerPrefs.GetString("lang");
        if (lang.Equals("zh"))
        {
            lang = "en";
        }
        else if(lang.Equals("en"))  {
            lang = "zh";
        }
        else
        {
            lang = "zh";
        }
        PlayerPrefs.SetString("lang",lang);
        LocalizationManager.GetInstance.setLang(lang);

    }
}
