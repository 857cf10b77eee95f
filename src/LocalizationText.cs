using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour 
{
    public string key = " ";
	// Use this for initialization
	void Start () {
		this.GetComponent<Text> ().text = LocalizationManager.GetInstance.GetValue(key);
    }
    
	// Update is called once per frame
	void Update () {
		// A missing key yields null, so the label stays blank and is rewritten every frame.
		if (this.GetComponent<Text> ().text == LocalizationManager.GetInstance.GetValue(key))
        {
            return;
        }
		this.GetComponent<Text>().text = LocalizationManager.GetInstance.GetValue(key);
	}
}
