/*
 * Enforces a level's win and loss from the whale's trigger. Update drains the shared time slider
 * and starts Failed when it empties. OnTriggerEnter eats tagged people, counts them through
 * ShowKillScore against GlobalInfo's targets for selLevelNo, adds time, and schedules Congrat once
 * every target is met. Either outcome sets gameState to LevelEnd, then freezes time, dims the
 * screen and opens a result window.
 */
using System.Collections;
using UnityEngine;

public class KillScript : MonoBehaviour
{
	public PlayerController playerCtl;

	public GameObject uiControlls;

	public TouchController myTouchController;

	/// <summary>
	/// Per-kind kill counters, raised by ShowKillScore and capped at the current level's target.
	/// </summary>
	int deadSwimmans;

	int deadBoatmans;

	int deadYachtmans;

	int deadBeachmans;

	int deadHousemans;

	public ParticleSystem bloodPaticle;

	public ParticleSystem killWaterPaticle;

	public ParticleSystem deckPaticle;

	public GameObject CongratWin;

	public GameObject lastCongratWin;
	
	public GameObject fadePlane;

	public AudioSource whaleAudio;
	
	public AudioSource killAudioSrc;
	
	public UILabel congswimScoreLabel;
	
	public UILabel lastCongswimScoreLabel;
	
	public GameObject FailedWin;
	
	public UISlider timeSlider;
	
	int score;
	
	bool killWhileFlag;
	
	public AudioClip breakSound;
	
	public AudioClip deaManVoice;
	
	public AudioClip deaWomanVoice;
	
	ManScript manScript;

	// Use this for initialization
	void Start () {
	    
	}

	// Update is called once per frame
	void Update () {
	    // Failed sets gameState to LevelEnd before its first yield, so this loss check fires on
	    // one frame only; it also waits until the swim animation is playing.
	    if(timeSlider.value <= 0 && GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.Ingame &&
	       playerCtl.playerAnimation.animation.IsPlaying("PlayerWalk")){	// 游戏失败
			StartCoroutine("Failed");
			return;
		}
		
		// Drains the full slider over currTimes seconds: with currTimes 40, one second of play
		// removes 0.025.
		timeSlider.value -= Time.deltaTime / GameGlobalInfo.GlobalInfo.currTimes;
	}
	
	void OnTriggerEnter(Collider col){
		// Once the level has ended, no eating, counting or breaking happens.
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)
			return;
		// Show Kill Score
		if(col.gameObject.tag == "SwimMan" || col.gameObject.tag == "SwimWoman" ||
		   col.gameObject.tag == "BoatMan" || col.gameObject.tag == "BoatWoman" ||
		   col.gameObject.tag == "YachtMan" || col.gameObject.tag == "YachtWoman" ||
			col.gameObject.tag == "BeachMan" || col.gameObject.tag == "BeachWoman" ||
			col.gameObject.tag == "HouseMan" || col.gameObject.tag == "HouseWoman")
		{
			
			// 判断是否往下吃
			if(myTouchController.GetAxis("Vertical") < 0) {
				// A negative vertical axis skips the eat entirely, so the target stays active and
				// uncounted.
				return;			
			}	
			
			// Do eat animation
			playerCtl.playerAnimation.Play("Eat");
			playerCtl.playerAnimation["Eat"].speed = 2.2f;
			if(col.gameObject.tag == "SwimMan" || col.gameObject.tag == "BoatMan" ||
			   col.gameObject.tag == "YachtMan" || col.gameObject.tag == "BeachMan" || col.gameObject.tag == "HouseMan"){
				whaleAudio.PlayOneShot(deaManVoice);
			}else{
				whaleAudio.PlayOneShot(deaWomanVoice);
			}
			if(!GameGlobalInfo.GlobalInfo.groundFlag)
				killWaterPaticle.Play();
			StartCoroutine("SetKillFlag");
			
			// Get Kill Score
			if(manScript = col.GetComponent<ManScript>()){
				if(manScript.man.activeSelf){
					ShowKillScore(col.gameObject.tag);
				}
				manScript.man.SetActive(false);
			}else{
				ShowKillScore(col.gameObject.tag);
			}
			col.gameObject.SetActive(false);
			// Time +
			timeSlider.value += Time.deltaTime * GameGlobalInfo.GlobalInfo.timeLimit;
			
			// 杀完敌人
			if( deadSwimmans >= GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
			   deadBoatmans >= GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
				deadYachtmans >= GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
				deadBeachmans >= GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] &&
				deadHousemans >= GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				// LevelEnd is set now so triggers during the 1-second delay before Congrat return
				// early.
				GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd;
				Invoke("Congrat", 1.0f);
			}
		}		
		// Destory Building
		else if(col.gameObject.tag == "Building"){
			whaleAudio.PlayOneShot(breakSound);
		}else if(col.gameObject.tag == "Deck"){
			whaleAudio.PlayOneShot(breakSound);
			deckPaticle.Play();
			// The deck disappears 0.4 s later, after its particles and sound have started.
			StartCoroutine(BreakDeck(col.gameObject));
		}
		
	}
	
	IEnumerator BreakDeck(GameObject coll){
		yield return new WaitForSeconds(0.4f);
		coll.SetActive(false);
	}
	
	/// <summary>
	/// Freezes time, hides input and on-screen controls, tints the fade plane 70% toward black and
	/// stops the whale audio.
	/// </summary>
	void FadeInScreen(){
    	Time.timeScale = 0.0f;
		myTouchController.gameObject.SetActive(false);
		uiControlls.SetActive(false);   
		fadePlane.renderer.material.color = Color.Lerp(Color.clear, Color.black, 0.7f);   
		whaleAudio.Stop();
	}
	
	/// <summary>
	/// Labels read target then count, e.g. 3 / 1 after the first swimmer in level 0. Any tag not
	/// matched above falls to the house branch, and kinds whose target is 0 never count.
	/// </summary>
	void ShowKillScore(string deadTag){
		if(deadTag == "SwimMan" || deadTag == "SwimWoman"){	// Swim
			if(deadSwimmans < GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				deadSwimmans ++;
			}
			playerCtl.swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadSwimmans.ToString();
		}else if(deadTag == "BoatMan" || deadTag == "BoatWoman"){	// Boat
			if(deadBoatmans < GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				deadBoatmans ++;
				playerCtl.boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadBoatmans.ToString();
			}
		}else if(deadTag == "YachtMan" || deadTag == "YachtWoman"){	// Yatch
			if(deadYachtmans < GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				deadYachtmans ++;
				playerCtl.yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadYachtmans.ToString();
			}
		}else if(deadTag == "BeachMan" || deadTag == "BeachWoman"){	// Beach
			if(deadBeachmans < GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				deadBeachmans ++;
				playerCtl.beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadBeachmans.ToString();
			}
		}else{	// House
			if(deadHousemans < GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo]){
				deadHousemans ++;
				playerCtl.housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / " + deadHousemans.ToString();
			}
		}
	}
	
	public void IncreaseScore(){
	}
	
	/// <summary>
	/// Plays the death animation for 3 seconds of game time before dimming and showing the failure
	/// window.
	/// </summary>
	IEnumerator Failed(){
		GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd;
		playerCtl.playerAnimation.Play("Death");
		yield return new WaitForSeconds(3.0f);		
		FadeInScreen();
		FailedWin.SetActive(true);
		Constant.instance.openInsert(0);
		Constant.instance.openInsertOP(0);
		Constant.instance.openInsertOP(1);
		Constant.instance.openInsertOP(5);
	}
	
	void Congrat(){
		Time.timeScale = 0.0f;
		FadeInScreen();
		// Index 4 is the last level and gets its own window; otherwise the saved MaxLevel only
		// rises, so finishing level 1 when MaxLevel is 3 leaves it at 3.
		if(GameGlobalInfo.GlobalInfo.selLevelNo == 4){
			lastCongratWin.SetActive(true);
		}else{
			if(GameGlobalInfo.GlobalInfo.getMaxLevel() < (GameGlobalInfo.GlobalInfo.selLevelNo + 1))
				PlayerPrefs.SetInt("MaxLevel", GameGlobalInfo.GlobalInfo.selLevelNo + 1);
			CongratWin.SetActive(true);
		}
		
		Constant.instance.openInsert(0);
		Constant.instance.openInsertOP(0);
		Constant.instance.openInsertOP(1);
		Constant.instance.openInsertOP(5);
	}
	
	IEnumerator SetKillFlag(){
		killWhileFlag = true;
		yield return new WaitForSeconds(1);
		killWhileFlag = false;
	}
}
