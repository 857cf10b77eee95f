/*
 * Shows one of two sprites on the Image on the same object, matching LocalizationManager.language.
 * Start applies it once, and Update then polls each frame for a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationImage : MonoBehaviour {

	public Sprite zh;
	public Sprite en;
	public string key = string.Empty;

	// Use this for initialization
	void Start () {
		key = LocalizationManager.GetInstance.language;
		if (key == "zh") {
			this.GetComponent<Image>().sprite = zh;
		}
		if (key == "en") {
			this.GetComponent<Image>().sprite = en;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// key caches the applied language, so GetComponent runs only when the language changes.
		// For languages other than "zh" and "en", the sprite is left unchanged.
		if (key == LocalizationManager.GetInstance.language)
		{
			return;
		}
		key = LocalizationManager.GetInstance.language;

		if (key == "zh")
		{
			this.GetComponent<Image>().sprite = zh;
		}
		if (key == "en")
		{
			this.GetComponent<Image>().sprite = en;
		}
	}
}
