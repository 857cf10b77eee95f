/*
 * Handles main-menu buttons: a sound toggle persisted in PlayerPrefs, starting play through level
 * selection, exit and store links.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScript : MonoBehaviour {
	
	public GameObject MainWin;
	
	public GameObject ExitWin;
	
	public UIButton soundSprite;
	
	public string AppFireWorks;
	
	public string AppAD;
	
	public string AppAudio;

	void Start(){
		int isSound = PlayerPrefs.GetInt("isSound");
		// isSound 0, also what GetInt returns when the key was never saved, means sound on; 1
		// means muted.
		if(isSound == 0){
			AudioListener.volume = 1.0f;
			soundSprite.normalSprite = "sound";
		}else{
			AudioListener.volume = 0.0f;
			soundSprite.normalSprite = "sound off";
		}
	}
	
	public void LoadSelectLevel(){
		GameGlobalInfo.GlobalInfo.selLevelNo = 2;
		// nextScene must be set before loading Loading, whose script reads it 1.5 seconds later.
		Constant.nextScene = "SelectLevel";
		Constant.instance.openInsertOP(4);
		Application.LoadLevel("Loading");
		Debug.Log("banner 开始游戏");
		Constant.instance.openBanner();
	}
	
	public void ShowExitWin(){
		Constant.instance.exit();
	}
	
	public void PressYes(){
		Application.Quit();
	}
	
	public void PressNo(){
		MainWin.SetActive(true);
		ExitWin.SetActive(false);
	}
	
	public 	void PressMore(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    
    public void PressRate(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shark.deadly.marine.simulation");
    }
	
	// Sound Switch
	public void PressSound(){
		// Flips the stored flag and applies the matching volume and button sprite at once.
		int isSound = PlayerPrefs.GetInt("isSound");
		if(isSound == 0){
			PlayerPrefs.SetInt("isSound", 1);
			AudioListener.volume = 0.0f;
			soundSprite.normalSprite = "sound off";
		}else{
			PlayerPrefs.SetInt("isSound", 0);
			AudioListener.volume = 1.0f;
			soundSprite.normalSprite = "sound";
		}
	}
}
