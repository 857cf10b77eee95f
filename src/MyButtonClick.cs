/*
 * Button handlers that forward to Constant.instance. Start requests inserts 0 and 1, which reach
 * Java only for the qudao value that openInsertOP accepts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyButtonClick : MonoBehaviour {
	
	void Start(){
		Constant.instance.openInsertOP (0);
		Constant.instance.openInsertOP (1);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void onExitClick(){
		Constant.instance.exit ();
	}

	public void onJumpGameClick(){
		Constant.instance.jumpGame ();
	}

	public void onYSClick(){
		Constant.instance.clickYS ();
	}
}
