/*
 * Rescales every child GUITexture and GUIText once at start, mapping positions laid out for an
 * 800×480 screen onto the current screen size.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour {
	
	int idx;
	int fsize;
    void Start()
    {
		// Scale Textures
		float hScale = Screen.width / 800f;
		float vScale = Screen.height / 480f;

		GUITexture[] textures = this.gameObject.GetComponentsInChildren<GUITexture>();
		foreach(GUITexture tex in textures){
			float x = tex.pixelInset.x * hScale;
			float y = tex.pixelInset.y * vScale;
			float w = tex.pixelInset.width * hScale;
			float h = tex.pixelInset.height * vScale;
			tex.pixelInset = new Rect(x, y, w, h);
		}
		
		GUIText[] gui_texts = this.gameObject.GetComponentsInChildren<GUIText>();
		foreach(GUIText gui_txt in gui_texts){
			float x = gui_txt.pixelOffset.x * hScale;
			float y = gui_txt.pixelOffset.y * vScale;
			gui_txt.pixelOffset = new Vector2(x, y);
			
			// Font size uses only the horizontal factor, floored: a 20-point font on a 1200-wide
			// screen becomes 30.
			fsize = Mathf.FloorToInt(gui_txt.fontSize * hScale);
			gui_txt.fontSize = fsize;
		}
    } 
}
