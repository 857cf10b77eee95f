/*
 * On Start, clears isSound, requests insert 1, and loads the "Splash" scene two seconds later.
 */
using UnityEngine;

public class health : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
		
        PlayerPrefs.SetInt("isSound", 0);
        Invoke("tiaozhuan", 2f);
		Constant.instance.openInsert (1);
    }

    public void tiaozhuan()
    {
		Application.LoadLevel("Splash");
    }
	
   
}
