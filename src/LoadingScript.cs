/*
 * Waits 1.5 seconds, then loads whichever scene Constant.nextScene names.
 */
using System.Collections;
using UnityEngine;

public class LoadingScript : MonoBehaviour {
	
	IEnumerator Start () {
		
		Invoke ("loadNextScene", 1.5f);
		yield return 0;
	}
	
	void loadNextScene() {
		Application.LoadLevel (Constant.nextScene);		
	}
}
