/*
 * Hides its GameObject at Start and then shows it again only if the curqudao case and
 * Constant.instance.qudao allow it. "video" follows Constant.ShowVideo. "close" and "yinsi" show
 * for the last two enum members, "gonggao" for every member but the second, and "kefu" for the
 * last two.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyShow : MonoBehaviour {
	public string curqudao;
	// Use this for initialization
	void Start () {
		// It is hidden first, so an unknown curqudao, or a case whose condition fails, leaves the
		// object inactive.
		this.gameObject.SetActive (false);
		switch (curqudao) {
		case "video":
			this.gameObject.SetActive (Constant.ShowVideo);
			break;
		case "libao":
			if (Constant.instance.qudao == Constant.QuDaoType.HUAWEI) {
				this.gameObject.SetActive (true);
			}
			break;
		case "moregame":
			if (Constant.instance.qudao == Constant.QuDaoType.OPPO) {
				this.gameObject.SetActive (true);
			}
			break;
		case "close":
			if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI &&
				Constant.instance.qudao != Constant.QuDaoType.TEST) {
				this.gameObject.SetActive (true);
			}
			break;
		case "yinsi":
			if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI &&
				Constant.instance.qudao != Constant.QuDaoType.TEST) {
				this.gameObject.SetActive (true);
			}
			break;
		case "gonggao":
			if (Constant.instance.qudao != Constant.QuDaoType.HUAWEI) {
				this.gameObject.SetActive (true);
			}
			break;
		case "kefu":
			if (Constant.instance.qudao == Constant.QuDaoType.VIVO) {
				this.gameObject.SetActive (true);
				// The child Text is looked up after SetActive(true), so it is found even when it
				// was inactive.
				this.gameObject.GetComponentInChildren<Text> ().text = "客服QQ：10000001";
			}
			if (Constant.instance.qudao == Constant.QuDaoType.OPPO) {
				this.gameObject.SetActive (true);
				this.gameObject.GetComponentInChildren<Text> ().text = "客服QQ：\n10000002";
			}
			break;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
