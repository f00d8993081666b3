/*
 * A gear button that flips the shared swipegear on each touch landing inside it and shows the
 * matching texture. Awake resets it, so each scene starts in forward.
 */
using UnityEngine;

public class changetexture : MonoBehaviour {
	public static bool swipegear;	// reverse chosen
	public static bool park;
	public Texture2D forwardTexture, reverseTexture;
	
	void Awake () {
		swipegear = false;
		Show();
	}
	
	void Update () {
		foreach (Touch t in Input.touches) {
			// Two fingers landing together flip the gear twice, leaving it unchanged.
			if (t.phase == TouchPhase.Began && guiTexture.GetScreenRect().Contains(t.position)) {
				swipegear = !swipegear;
				Show();
			}
		}
	}
	
	void Show () {
		Texture2D tex = swipegear ? reverseTexture : forwardTexture;
		if (tex) guiTexture.texture = tex;
	}
}
