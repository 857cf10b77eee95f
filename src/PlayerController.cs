/*
 * Controls the whale and the in-level menus. StartLevel reads GlobalInfo.selLevelNo to enable that
 * level's set, place the player, show the matching kill counters and set currTimes, which
 * KillScript uses to drain the shared time slider. FixedUpdate turns the touch axes into a
 * Rigidbody velocity, Update turns the body and picks swim animations, and both stop once
 * gameState becomes LevelEnd. Ground contact sets GlobalInfo.groundFlag, which blocks jumps and
 * hides water particles; pause, retry and next buttons change time scale or reload GamePlay so
 * StartLevel runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {
	
	// Common settings.
	const float runSeconds = 0.7f;
	/// <summary>
	/// Both arrays are indexed by selLevelNo and need an entry for each level index used, 0 through
	/// 4.
	/// </summary>
	public GameObject[] levelSets;
	public Transform[] playerStartPositions;
	/// <summary>
	/// The two slots where StartLevel moves the one or two counters a level needs.
	/// </summary>
	public Transform scorePos1, scorePos2;
	public GameObject swimmanScorePos, boatmanScorePos, yachtmanScorePos, beachmanScorePos, housemanScorePos;
	public UILabel swimmanScore, boatmanScore, yachtmanScore, beachmanScore, housemanScore;

	public float forwardSpeed = 800.0f; // 浮游速度
	public float forwardRunSpeed = 3500.0f; // 跳跃速度
	public TouchController myTouchController;
	public GameObject uiControlls;
	public GameObject pauseWin;
	public GameObject exitWin;
	public GameObject FailedWin;
	public UILabel LevelLabel;

	/// <summary>
	/// Markers are drawn only for targets closer than this many units.
	/// </summary>
	float DistanceSee = 5000.0f;
	
	public Animation playerAnimation;
	
	public GameObject waterParticle;
	/// <summary>
	/// Counts down the 0.7 s of a run in fixed steps; reset when the run ends.
	/// </summary>
	float currRunSeconds = runSeconds;
	
	Vector3 dir = new Vector3(0,0,0);
	public UISlider timeSlider;
	
	bool jumpFlag;
	
	public AudioClip playerVoice;
	
	public AudioSource gameAudioSource;
	
	public AudioClip breakSound;
	
	public Texture2D TargetTexture;
	/// <summary>
	/// Marker size in pixels, set once in Start.
	/// </summary>
	Vector2 enemyTargetSize;
	
	GameObject[] objs;
	Vector3 screenPos;
	
	public GameObject CongratWin;
	
	public GameObject fadePlane;
	
	bool runFlag;
	
	/// <summary>
	/// Last horizontal and vertical axis values read in FixedUpdate; Update reuses str for turning.
	/// </summary>
	float str;
	float spd;
	
	CharacterController charact;
	RaycastHit hit;
	
	void Start(){
		// Size follows screen width only: 0.0006 × width × texture size, so a 64-pixel texture on
		// an 800-wide screen gives about 30.7 pixels.
		enemyTargetSize.x = Screen.width*TargetTexture.width * 0.0006f;
        enemyTargetSize.y = Screen.width*TargetTexture.height * 0.0006f;
        
        StartLevel();
        
        Constant.instance.openInsertOP(0);
		Constant.instance.openInsertOP(1);
	}
	
	public void StartLevel(){
		// GlobalInfo statics keep their values across scene loads, so state from a finished or
		// failed run is reset here before anything reads it.
		GameGlobalInfo.GlobalInfo.gameState = GameGlobalInfo.GlobalInfo.enumGameState.Ingame;
		GameGlobalInfo.GlobalInfo.groundFlag = false;
		int isSound = PlayerPrefs.GetInt("isSound");
		if(isSound == 0){
			AudioListener.volume = 1.0f;
			gameAudioSource.Play();
		}
        // Undoes the zero time scale left by the pause or result screens.
        Time.timeScale = 1.0f;
        timeSlider.value = 1;
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);
		fadePlane.renderer.material.color = Color.Lerp(Color.clear, Color.black, 0.0f);
		levelSets[GameGlobalInfo.GlobalInfo.selLevelNo].SetActive(true);
		this.transform.position = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].position;
		this.transform.localRotation = playerStartPositions[GameGlobalInfo.GlobalInfo.selLevelNo].rotation;
		// Levels 0 to 2 show a swimmer counter plus one other kind, level 3 only yachts, and any
		// other index houses; each label starts at target / 0, the format KillScript keeps
		// updating.
		if(GameGlobalInfo.GlobalInfo.selLevelNo == 0){
			swimmanScorePos.transform.position = scorePos1.position;
			boatmanScorePos.transform.position = scorePos2.position;
			swimmanScorePos.gameObject.SetActive(true);
			boatmanScorePos.gameObject.SetActive(true);
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			boatmanScore.text = GameGlobalInfo.GlobalInfo.boatmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}else if(GameGlobalInfo.GlobalInfo.selLevelNo == 1){
			swimmanScorePos.transform.position = scorePos1.position;
			beachmanScorePos.transform.position = scorePos2.position;
			swimmanScorePos.gameObject.SetActive(true);
			beachmanScorePos.gameObject.SetActive(true);
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			beachmanScore.text = GameGlobalInfo.GlobalInfo.beachmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}else if(GameGlobalInfo.GlobalInfo.selLevelNo == 2){
			swimmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.transform.position = scorePos2.position;
			swimmanScorePos.gameObject.SetActive(true);
			yachtmanScorePos.gameObject.SetActive(true);
			swimmanScore.text = GameGlobalInfo.GlobalInfo.swimmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}else if(GameGlobalInfo.GlobalInfo.selLevelNo == 3){
			yachtmanScorePos.transform.position = scorePos1.position;
			yachtmanScorePos.gameObject.SetActive(true);
			yachtmanScore.text = GameGlobalInfo.GlobalInfo.yachtmanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}else{
			housemanScorePos.gameObject.SetActive(true);
			housemanScore.text = GameGlobalInfo.GlobalInfo.housemanKills[GameGlobalInfo.GlobalInfo.selLevelNo] + " / 0";
		}
		timeSlider.value = 1.0f;
		// With initTimeLimit 40, KillScript empties the full slider in 40 seconds unless eating
		// adds time.
		GameGlobalInfo.GlobalInfo.currTimes = GameGlobalInfo.GlobalInfo.initTimeLimit;

		StartCoroutine("LevelNumShow");
	}
	
	void FixedUpdate(){
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)
			return;

		// Turns player
		str = myTouchController.GetAxis ("Horizontal");
 	    spd = myTouchController.GetAxis ("Vertical");
		
		KeyboardInput();
		
		// A run lasts 0.7 s of fixed steps, then the swim animation returns to normal speed.
		if(runFlag){
			// 还原到游泳动作
			if(currRunSeconds > 0){
				currRunSeconds -= Time.deltaTime;
			}else{
				playerAnimation.CrossFade("PlayerWalk");
				playerAnimation["PlayerWalk"].speed = 1.0f;
				runFlag = false;	
				currRunSeconds = runSeconds;
			}
		}
		
		// 粒子效果
		if ((spd == 0 && str == 0) || GameGlobalInfo.GlobalInfo.groundFlag) {
			waterParticle.SetActive(false);
		} else {
			waterParticle.SetActive(true);
		}
		
		// A jump ignores the vertical axis and moves at full walk or run speed; a run treats a
		// zero axis as 1 so it always moves; otherwise speed scales with the axis, e.g. 0.5 gives
		// 400 and a negative value moves backward.
		if(jumpFlag){
			if(runFlag){
				GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed;
			}else{
				GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed;
			}
		}else if(runFlag){
			if(spd == 0){
				spd = 1.0f;
			}
			GetComponent<Rigidbody>().velocity = transform.forward * forwardRunSpeed * spd;
		}else{
			GetComponent<Rigidbody>().velocity = transform.forward * forwardSpeed * spd;
		}
	}
	
	void Update(){
		// Casts 2 units along the local x axis; touching a Block_R collider pushes the body back 3
		// units per second along its forward axis and skips the rest, even after the level ends.
		if(Physics.Raycast(transform.position, transform.TransformDirection(1, 0, 0), out hit, 2) && hit.collider.tag == "Block_R"){
			transform.Translate(-Vector3.forward*3*Time.deltaTime);
			return;
		}
		if(GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.LevelEnd)
			return;
		// 滑动动画
		if(!jumpFlag && !runFlag && GameGlobalInfo.GlobalInfo.gameState == GameGlobalInfo.GlobalInfo.enumGameState.Ingame && !playerAnimation.IsPlaying("Eat")){
			// Turn animations need the axis beyond ±0.7 and are skipped while jumping, running or
			// eating.
			if(str < -0.7f){
				playerAnimation.CrossFade("LeftRound");
			}else if(str > 0.7f){
				playerAnimation.CrossFade("RightRound");
			}else{
				playerAnimation.CrossFade("PlayerWalk");
			}
		}
		
		// Turn rate is proportional to the horizontal axis last read in FixedUpdate.
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * str);
	}
	
	private void OnGUI()
    {
        if (GameGlobalInfo.GlobalInfo.gameState != GameGlobalInfo.GlobalInfo.enumGameState.Ingame)
            return;
        // 目标显示图标
	 	objs = GameObject.FindGameObjectsWithTag("TargetMan");
        for (int i = 0; i < objs.Length; i++)
        {
            if (objs[i])
            {
                dir = (objs[i].transform.position - transform.position).normalized;
                float direction = Vector3.Dot(dir, transform.forward);

                // A dot product of at least 0.5 keeps targets within 60 degrees of the whale's
                // heading.
                if (direction >= 0.5f)
                {
                    float dist = Vector3.Distance(objs[i].transform.position, transform.position);

                    if (DistanceSee > dist && objs[i].gameObject!=null)
                    {
                        dir = (objs[i].transform.position - Camera.main.camera.transform.position).normalized;
                        direction = Vector3.Dot(dir, Camera.main.camera.transform.forward);

                        if (direction > -0.5f)
                        {
                        	screenPos = Camera.main.camera.WorldToScreenPoint(objs[i].transform.position);
                       		float dis = Vector3.Distance(transform.position,objs[i].transform.position);
                            // Screen y is flipped for GUI coordinates; the marker is centred
                            // horizontally with its bottom edge on the target's screen point.
                            GUI.DrawTexture(new Rect(screenPos.x - (enemyTargetSize.x / 2), Screen.height - screenPos.y - (enemyTargetSize.y), enemyTargetSize.x, enemyTargetSize.y), TargetTexture);
                        }
                    }                   
                }
            }
        }
    }
	
	public void RunPlayer(){
		// No run once the time slider is empty; the 7× walk speed marks the run until FixedUpdate
		// ends it.
		if(timeSlider.value <= 0)
			return;
		runFlag = true;
		playerAnimation.CrossFade("PlayerWalk");
		playerAnimation["PlayerWalk"].speed = 7.0f;
	}
	
	public void Jump(){
		// 时间耗完不能再跳
		if(!jumpFlag && !GameGlobalInfo.GlobalInfo.groundFlag && timeSlider.value > 0){
			StartCoroutine(JumpAction());
		}
	}
	
	IEnumerator LevelNumShow(){
		// Shows the one-based level number for 0.8 s.
		LevelLabel.text = "关卡 " + (GameGlobalInfo.GlobalInfo.selLevelNo + 1);
		LevelLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		LevelLabel.gameObject.SetActive(false);
	}
	
	IEnumerator JumpAction(){
		// jumpFlag stays set for the Jump clip's length, which fixes the speed and blocks turn
		// animations.
		jumpFlag = true;
		playerAnimation.CrossFade("Jump");
		yield return new WaitForSeconds(playerAnimation.GetClip("Jump").length);
		playerAnimation.CrossFade("PlayerWalk");
		jumpFlag = false;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Building"){
			gameAudioSource.PlayOneShot(breakSound);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		// Touching the Plane frees rotation and sets groundFlag; leaving it restores both.
		if(collision.gameObject.tag == "Plane"){
			this.GetComponent<Rigidbody>().freezeRotation = false;
			GameGlobalInfo.GlobalInfo.groundFlag = true;
		}else if(collision.gameObject.tag == "Building"){
			gameAudioSource.PlayOneShot(breakSound);
		}
	}
	
	void OnCollisionExit(Collision collision){
		if(collision.gameObject.tag == "Plane"){
			this.GetComponent<Rigidbody>().freezeRotation = true;
			GameGlobalInfo.GlobalInfo.groundFlag = false;
		}
	}
	
	public void OnPlayerVoice(){
		if(timeSlider.value <= 0)
			return;
		gameAudioSource.PlayOneShot(playerVoice);
	}
	
	public void Replay(){
		pauseWin.SetActive(false);
		// Reloading GamePlay runs StartLevel again, which resets time scale, slider and state.
		Application.LoadLevel("GamePlay");
	}
	
	public void Retry(){
		FailedWin.SetActive(false);
		Application.LoadLevel("GamePlay");
	}
	
	public void NextLevel(){
		CongratWin.SetActive(false);
		// The index is raised before reloading so StartLevel sets up the next level.
		GameGlobalInfo.GlobalInfo.selLevelNo ++;
		Application.LoadLevel("GamePlay");
	}
	
	public void Exit(){
		Application.Quit();
	}
	
	public void GamePause(){
		// Freezes time, so WaitForSeconds coroutines and the slider drain halt until resume.
		FadeInScreen();
		pauseWin.SetActive(true);
		Constant.instance.openInsertOP(5);
		Constant.instance.openInsertOP(0);
		Constant.instance.openInsertOP(1);
		Constant.instance.openInsert(0);
	}
	
	public void GameResume(){
		pauseWin.SetActive(false);
		FadeOutScreen();
		Constant.instance.openInsertOP(0);
		Constant.instance.openInsertOP(1);
	}
	
	void FadeInScreen(){
    	Time.timeScale = 0.0f;
		myTouchController.gameObject.SetActive(false);
		uiControlls.SetActive(false);   
		// Dims the screen to 70% black while paused, as KillScript does.
		fadePlane.renderer.material.color = Color.Lerp(Color.clear, Color.black, 0.7f);   
		gameAudioSource.Stop();
	}
	
	/// <summary>
	/// Restores time and controls; music restarts only when isSound is 0.
	/// </summary>
	void FadeOutScreen(){
    	Time.timeScale = 1.0f;
		myTouchController.gameObject.SetActive(true);
		uiControlls.SetActive(true);    
		fadePlane.renderer.material.color = Color.Lerp(Color.clear, Color.black, 0.0f);    
		int isSound = PlayerPrefs.GetInt("isSound");
		if(isSound == 0){
			gameAudioSource.Play();
		}
	}
	
	public void LoadMainMenu(){
		Application.LoadLevel("MainMenu");
		Debug.Log("banner 返回菜单");
		Constant.instance.destroyBanner();
	}
	
	public void ShowExit(){
		// Time stays frozen while the exit window is open; quitNoButtonPress unfreezes it.
		pauseWin.SetActive(false);
		exitWin.SetActive(true);
	}
	
	public void quitYesButtonPress(){
    	Application.Quit();
	}
	
	public void quitNoButtonPress(){
    	FadeOutScreen();
		exitWin.SetActive(false);
	}
	
	void KeyboardInput(){
		// Runs from FixedUpdate, so keys are polled at physics rate.
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			RunPlayer();
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			GamePause();
		}
		
		// Number keys 1-5 jump straight to the five levels; GetKey reloads every fixed step while held.
		if(Input.GetKey(KeyCode.Alpha1)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 0;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha2)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 1;
			Application.LoadLevel("GamePlay");
		}
		if(Input.GetKey(KeyCode.Alpha3)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 2;
			Application.LoadLevel("GamePlay");
		}
		
		if(Input.GetKey(KeyCode.Alpha4)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 3;
			Application.LoadLevel("GamePlay");
		}
		
		if(Input.GetKey(KeyCode.Alpha5)){
			GameGlobalInfo.GlobalInfo.selLevelNo = 4;
			Application.LoadLevel("GamePlay");
		}
	}
}
