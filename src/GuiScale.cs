/*
 * Rescales each child GUITexture and GUIText once at start, from an 800×480 layout to the current
 * screen; horizontal values use the width ratio and vertical values the height ratio.
 */
using UnityEngine;

public class GuiScale : MonoBehaviour {
	int idx;
	
	// Use this for initialization
	void Start () {
	    float x = Screen.width / 800.0f;
		float y = Screen.height / 480.0f;
		
		
		GUITexture[] textures = gameObject.GetComponentsInChildren<GUITexture>();
		
		foreach (GUITexture texture in textures) {
			float px = texture.pixelInset.x * x;
			float py = texture.pixelInset.y * y;
			float pw = texture.pixelInset.width * x;
			float ph = texture.pixelInset.height * y;
			
			texture.pixelInset = new Rect(px, py, pw, ph);
		}
		
		GUIText[] texts = gameObject.GetComponentsInChildren<GUIText>();
		
		foreach (GUIText text in texts) {
			float px = text.pixelOffset.x * x;
			float py = text.pixelOffset.y * y;
			
			text.pixelOffset = new Vector2(px, py);
			
			// Font size follows only the width ratio and is floored, so 14 at a ratio of 1.5
			// becomes 21.
			text.fontSize = Mathf.FloorToInt(text.fontSize * x);
		}
	}
}
