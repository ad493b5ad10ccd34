using UnityEngine;

/// <summary>
/// Shows Scores where the object stands; its position is in 0..1 viewport units from the bottom
/// left.
/// </summary>
public class ScoresTextScript:MonoBehaviour {
    public int Scores;

    void OnGUI() {
        float x = transform.position.x * Screen.width;
        // GUI rects count from the top, the viewport from the bottom.
        float y = (1.0f - transform.position.y) * Screen.height;
        Interface.ShadowLabel(new Rect(x - Interface.defaultButtonSizeX, y - Interface.defaultButtonSizeY / 2, Interface.defaultButtonSizeX * 2, Interface.defaultButtonSizeY), Scores.ToString());
    }
}
