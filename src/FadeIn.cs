/*
 * Covers the screen with a black 1×1 texture for the first three seconds after a level loads,
 * fading its pixel toward clear.
 */
using UnityEngine;

public class FadeIn:MonoBehaviour {

    Texture2D black;

    void Start() {
        black = new Texture2D(1,1);
        black.SetPixels(new Color[]{
            Color.black
        });
        black.Apply();
    }


    void OnGUI() {
        if(Time.timeSinceLevelLoad < 3.0f) {
            
            GUI.DrawTexture(Interface.FullScreen, black, ScaleMode.StretchToFill, true);
            // The lerp starts from the pixel's current color, not from black, so the fade
            // compounds on each GUI call instead of following a fixed curve.
            black.SetPixel(0, 0, Color.Lerp(black.GetPixel(0, 0), Color.clear, Time.timeSinceLevelLoad/2.0f));
            black.Apply();
        }
    }
}
