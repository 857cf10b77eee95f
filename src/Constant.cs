/*
 * Bridges the game to the current Android activity. Each platform, ad and payment method fetches
 * UnityPlayer.currentActivity and calls a Java method of the same or a fixed name on it, and some
 * of these calls run only for one qudao value. Awake publishes the component in the static
 * instance that other scripts use, so it must run before their calls. videoRewarded is the event
 * through which a finished video reaches listeners; when ShowVideo is false, openVideo fires it
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Constant : MonoBehaviour {
	/// <summary>
	/// Set in Awake. Scripts that read Constant.instance before this Awake runs get null.
	/// </summary>
	public static Constant instance;
	/// <summary>
	/// When false, openVideo skips the Java call and invokes videoRewarded straight away, so
	/// callers are rewarded without a video.
	/// </summary>
	public static bool ShowVideo = true;
	public static string Language = "zh";
	///<summary>
	/// 0 test 1华为 2OPPO 3VIVO
	///</summary>
	public enum QuDaoType { TEST, HUAWEI, OPPO, VIVO };
	/// <summary>
	/// Created in Awake if the inspector left it null, so Invoke and AddListener on it are safe to
	/// call after Awake.
	/// </summary>
	public UnityEvent videoRewarded;
	public static string nextScene = string.Empty;
	public QuDaoType qudao = QuDaoType.TEST;
	public bool bReward = true;
	public bool bJiFei = true;
	// Use this for initialization

	void Awake(){
		instance = this;
		Debug.Log ("Constant Start");
		if (videoRewarded == null)
			videoRewarded = new UnityEvent();
	}
	void Start () {
	}

    public int nStatus;
    /// <summary>
    /// Uses a static Java call. If the activity is null, the last cached nStatus is returned, which
    /// is 0 until a call succeeds.
    /// </summary>
    public int getStatus()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        if (jo != null)
        {
            nStatus = jo.CallStatic<int>("getStatus");
        }

        return nStatus;
    }

    /// <summary>
    /// Same pattern as getStatus. Without an activity, it returns the cached bReward, which starts
    /// true.
    /// </summary>
    public bool getReward()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        if (jo != null)
        {
            bReward = jo.CallStatic<bool>("getReward");
        }

        return bReward;
    }

    /// <summary>
    /// Same pattern. bJiFei is both the cache and the fallback value, and it starts true.
    /// </summary>
    public bool getJiFei() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        if (jo != null)
        {
            bJiFei = jo.CallStatic<bool>("getJiFei");
        }

        return bJiFei;
    } 
    // Update is called once per frame
    void Update () {
		
	}
	/// <summary>
	/// clickYS, exit and jumpGame use CallStatic on the activity. The ad and payment methods below
	/// use instance Call.
	/// </summary>
	public void clickYS(){
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.CallStatic ("clickYS");
		}
	}
	public void exit(){
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.CallStatic ("exit");
		}
	}
	public void jumpGame(){
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.CallStatic ("jumpGame");
		}
	}
	/// <summary>
	/// Reads instance rather than this, so it relies on Awake having run.
	/// </summary>
	public void openVideo(){
		if (ShowVideo == false) {
			instance.videoRewarded.Invoke ();
			return;
		}
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("openVideo");
		}
	}
	/// <summary>
	/// Returns early unless qudao is the second enum member. num is passed through unchanged to the
	/// Java "openInsert".
	/// </summary>
	public void openInsert(int num=0){
		if (instance.qudao != Constant.QuDaoType.HUAWEI) {
			return;
		}
        Debug.Log("openinsert");
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("openInsert",num);
		}
	}
	/// <summary>
	/// Calls the same Java "openInsert" as openInsert, but the gate is the third enum member, so at
	/// most one of the two calls goes through for a given qudao.
	/// </summary>
	public void openInsertOP(int num=0){
		if (instance.qudao != Constant.QuDaoType.OPPO) {
			return;
		}
        Debug.Log("openinsert"+num);
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("openInsert",num);
		}
	}

	public void openBanner(){
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("openBanner");
		}
	}
	
	public void destroyBanner(){
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("destroyBanner");
		}
	}
	/// <summary>
	/// Gated like openInsert and pay. It calls the Java method "init2".
	/// </summary>
	public void budan(){
		if (instance.qudao != Constant.QuDaoType.HUAWEI) {
			return;
		}
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("init2");
		}
	}
	/// <summary>
	/// Passes num as the Java argument. Every other qudao value returns before any Java call.
	/// </summary>
	public void pay(int num=0){
		if (instance.qudao != Constant.QuDaoType.HUAWEI) {
			return;
		}
		AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jy = jo.GetStatic<AndroidJavaObject> ("currentActivity");
		if(jy != null){
			jy.Call ("pay",num);
		}
	}

	public void gameOver(){

	}

	public void changeState(int num){

	}

}
