using UnityEngine;

public enum InterfaceMode {
    Game,
    Win
}

/// <summary>
/// The level's overlay: LeftUpText at the top left and, in Win mode, the win message over the
/// whole screen.
/// </summary>
public class UserInterface:MonoBehaviour {
    public static UserInterface Instance;
    public string LeftUpText = string.Empty;
    public string WinText = "You win!";
    public InterfaceMode Mode = InterfaceMode.Game;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Called every frame once the countdown ends, so it only sets the mode.
    /// </summary>
    public void Win() {
        Mode = InterfaceMode.Win;
    }

    void OnGUI() {
        Interface.ShadowLabel(new Rect(Interface.defaultButtonSizeX * 0.25f, 0, Interface.FullScreen.width / 2, Interface.defaultButtonSizeY), LeftUpText, TextAnchor.UpperLeft);
        if(Mode == InterfaceMode.Win)
            Interface.ShadowLabel(Interface.FullScreen, WinText);
    }
}
