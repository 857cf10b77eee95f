/*
 * Persists across scene loads and, on Start, calls budan. RewardSuccess forwards a video reward to
 * Constant.instance.videoRewarded listeners.
 */
using UnityEngine;
using UnityEngine.Events;


public class RewardNode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		Constant.instance.budan ();
	}

	public void RewardSuccess() {
		Constant.instance.videoRewarded.Invoke();
	}

	public void buySuccess() {
	}

	void test() {
		// Clears earlier listeners first, so only this callback runs when the reward fires.
		Constant.instance.videoRewarded.RemoveAllListeners();
		Constant.instance.videoRewarded.AddListener(() => {
		}); 
		Constant.instance.openVideo ();
	}
}
