/*
 * A ParentInterface subclass whose Init sets a centered rect one third of the screen in each
 * direction, where OnGUI draws a "TEST" button.
 */
using UnityEngine;

public class InterfaceChildExample : ParentInterface {

    private Rect myRect;

    public override void Init() {
        myRect = new Rect(Screen.width/3, Screen.height/3, Screen.width/3, Screen.height/3);
    }

    public void OnGUI() {
        GUI.Button(myRect, "TEST", Interface.TextStyle);
    }
}
