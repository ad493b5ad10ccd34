/*
 * Sets up shared static UI state on first use. It reads a banner flag from a text resource and
 * derives button and banner sizes and the drawable full-screen rect from the shorter screen side.
 * It also builds the text styles and caches every texture under Images/Interface/UI by name. The
 * GUI helpers draw shadowed labels, a three-part button, and a repeat button that also answers raw
 * touches. Changing FontColor or ShadowColor rebuilds the styles, and Reinit repeats the whole
 * setup.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Interface {
    /// <summary>
    /// Static field initializers run before this body, so the values Init assigns are not
    /// overwritten by them.
    /// </summary>
    static Interface() {
        Init();
    }
    public static bool Inited = false;
    private static Dictionary<string, Texture2D> textures;
    public static bool BannerShow = false;
    public static bool UseAccelerometer = false;
    private static float _defaultButtonSizeX;
    private static float _defaultButtonSizeY;
    private static float _bannerSizeX;
    private static float _bannerSizeY;
    private static Rect _bannerRect = new Rect(0, 0, 0, 0);
    /// <summary>
    /// This is the whole screen, or the screen minus the bottom banner strip when the banner is
    /// shown.
    /// </summary>
    private static Rect fullScreen;

    public static string BundleID;

    public static float ShadowShift = 0.003f;


    public static float defaultButtonSizeX {
        get { return _defaultButtonSizeX; }
    }

    public static float defaultButtonSizeY {
        get { return _defaultButtonSizeY; }
    }

    public static float bannerSizeX {
        get { return _bannerSizeX; }
    }

    public static float bannerSizeY {
        get { return _bannerSizeY; }
    }

    public static Rect bannerRect {
        get { return _bannerRect; }
    }

    public static Rect FullScreen {
        get { return fullScreen; }
    }

    public static GUIStyle defaultStyle;
    public static GUIStyle TextStyle;
    public static GUIStyle ShadowTextStyle;

    private static Color fontColor = Color.white;
    private static Color shadowColor = Color.black;
    /// <summary>
    /// Font size is the shorter screen side divided by this value: 640 / 12 truncates to 53 pixels.
    /// </summary>
    public static float FontCoeff = 12.0f;
    public static string UserFontName = string.Empty;
    public static string KoreanFontName = "font";
    /// <summary>
    /// The setter rebuilds all styles. Code holding a reference to an earlier style object keeps
    /// the old color, because InitStyles replaces the objects.
    /// </summary>
    public static Color FontColor {
        get { return fontColor; }
        set { 
            fontColor = value; 
            InitStyles();
        }
    }

    public static Color ShadowColor {
        get { return shadowColor; }
        set { 
            shadowColor = value;
            InitStyles();
        }
    }


    private static void Init() {
        Inited = true;
        BannerShow = GetBannerFromFile();
        float MinValue = Mathf.Min(Screen.width, Screen.height);
        // A button is one eighth of the shorter side, so a 640-pixel side gives 80 pixels.
        _defaultButtonSizeX = MinValue / 8;
        _defaultButtonSizeY = MinValue / 8;
        if(BannerShow) {
            _bannerSizeX = Screen.width;
            // The banner height is 50 per 320 pixels of the shorter side: 640 gives 100. The
            // banner sits at the bottom, and fullScreen stops 100 pixels above it.
            _bannerSizeY = MinValue * 50 / 320;
            _bannerRect = new Rect(0, Screen.height - _bannerSizeY, _bannerSizeX, _bannerSizeY);
            fullScreen = new Rect(0, 0, Screen.width, Screen.height - _bannerSizeY);
        }
        else {
            fullScreen = new Rect(0, 0, Screen.width, Screen.height);
        }

        // Styles are built after the sizes, and the texture dictionary is recreated before
        // loading, so a Reinit does not add duplicate keys.
        InitStyles();

        textures = new Dictionary<string, Texture2D>();
        LoadResources();
    }

    /// <summary>
    /// Builds fresh default, text and shadow styles at the same bold, centered size. A loaded font
    /// replaces the default on all three.
    /// </summary>
    private static void InitStyles() {
        int MinValue = Mathf.Min(Screen.width, Screen.height);
        defaultStyle = new GUIStyle();

        TextStyle = new GUIStyle();
        TextStyle.normal.textColor = FontColor;
        TextStyle.fontStyle = FontStyle.Bold;
        TextStyle.alignment = TextAnchor.MiddleCenter;
        TextStyle.fontSize = (int)(MinValue / FontCoeff);

        ShadowTextStyle = new GUIStyle();
        ShadowTextStyle.fontStyle = FontStyle.Bold;
        ShadowTextStyle.alignment = TextAnchor.MiddleCenter;
        ShadowTextStyle.fontSize = (int)(MinValue / FontCoeff);
        ShadowTextStyle.normal.textColor = ShadowColor;

        // If a named user font fails to load, the Korean font is not tried, and the styles keep
        // Unity's default font.
        if(UserFontName != string.Empty) {
            Font TestFont = Resources.Load("Fonts/" + UserFontName) as Font;

            if(TestFont != null) {
                TextStyle.font = TestFont;
                ShadowTextStyle.font = TestFont;
                defaultStyle.font = TestFont;
            }
        }
        else if(Localizator.defaultLanguage == SystemLanguage.Korean) {
            Font TestFont = Resources.Load("Fonts/" + KoreanFontName) as Font;

            if(TestFont != null) {
                TextStyle.font = TestFont;
                ShadowTextStyle.font = TestFont;
                defaultStyle.font = TestFont;
            }
        }
    }

    /// <summary>
    /// A missing resource (null text) or text bool.Parse rejects both land in the catch, which logs
    /// an error and returns false, so the banner is off.
    /// </summary>
    static bool GetBannerFromFile() {
        try {
            string path = "banner";
            TextAsset text = Resources.Load(path) as TextAsset;
            return bool.Parse(text.text);
        }
        catch {
            Debug.LogError("Banner file not found");
            return false;
        }
    }

    /// <summary>
    /// On failure, BundleID keeps whatever value it had and only a log line is written.
    /// </summary>
    static void SetBundleFromFile() {
        try {
            string path = "bundle";
            TextAsset text = Resources.Load(path) as TextAsset;
            BundleID = text.text;
        }
        catch {
            Debug.Log("Can't read bundle id!");
        }
    }

    public static void Reinit() {
        Init();
    }

    /// <summary>
    /// Every asset in the folder must be a Texture2D with a distinct name: the cast and
    /// Dictionary.Add throw otherwise.
    /// </summary>
    static void LoadResources() {
        Object[] resources = Resources.LoadAll("Images/Interface/UI");
        foreach(Object resource in resources) {
            textures.Add(resource.name, (Texture2D)resource);
        }
    }

    /// <summary>
    /// This is a linear scan of all names, and an empty prefix matches every texture. Result order
    /// follows dictionary enumeration, not name order.
    /// </summary>
    public static Texture2D[] GetTextures(string firstLetters) {
        List<Texture2D> result = new List<Texture2D>();
        foreach(string key in textures.Keys) {
            if(key.StartsWith(firstLetters))
                result.Add(textures[key]);
        }
        return result.ToArray();
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException instead of returning null.
    /// </summary>
    public static Texture2D GetTexture(string name) {
        return textures[name];
    }

    public static bool IsClosable() {
        return Application.platform != RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// The default of 1 applies when the key was never saved, so the accelerometer is on unless 0
    /// was stored.
    /// </summary>
    public static void LoadControlsSettings() {
        if(PlayerPrefs.GetInt("UseAccelerometer", 1) == 0)
            UseAccelerometer = false;
        else
            UseAccelerometer = true;
    }

    /// <summary>
    /// The shadow offset scales with the screen: at 1280×720 with 0.003, it moves 3.84 pixels right
    /// and 2.16 down.
    /// </summary>
    static Rect GetShadowRect(Rect rect) {
        return new Rect(rect.x + ShadowShift * Screen.width, rect.y + ShadowShift * Screen.height, rect.width, rect.height);
    }

    /// <summary>
    /// The shadow is drawn first so the main text paints over it. Copies of the shared styles take
    /// the requested alignment without changing the shared ones.
    /// </summary>
    public static void ShadowLabel(Rect rect, string text, TextAnchor anchor) {
        GUI.Label(GetShadowRect(rect), text, new GUIStyle(Interface.ShadowTextStyle) { alignment = anchor });
        GUI.Label(rect, text, new GUIStyle(Interface.TextStyle) { alignment = anchor });
    }

    public static void ShadowLabel(Rect rect, string text) {
        GUI.Label(GetShadowRect(rect), text, Interface.ShadowTextStyle);
        GUI.Label(rect, text, Interface.TextStyle);
    }

    public static void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style) {
        GUI.Label(GetShadowRect(rect), text, shadow_style);
        GUI.Label(rect, text, style);
    }

    /// <summary>
    /// The left part is always 1.5 button sizes wide, just left of centerRect, and the right part
    /// has rightWidth, just right of it. One invisible button over all three reports the click.
    /// </summary>
    public static bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth) {

        GUI.DrawTexture(new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, defaultButtonSizeX * 1.5f, centerRect.height), leftPart);
        GUI.DrawTexture(new Rect(centerRect.x + centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);
        GUI.DrawTexture(centerRect, centerPart);
        ShadowLabel(centerRect, text);

        // One click area covers the left part, center and right part.
        Rect ClickRect = new Rect(centerRect.x - defaultButtonSizeX * 1.5f, centerRect.y, centerRect.width + defaultButtonSizeX * 1.5f + rightWidth, centerRect.height);

        return GUI.Button(ClickRect, string.Empty, defaultStyle);
    }

    /// <summary>
    /// GUI.RepeatButton is checked first. Touches are then tested directly, with y flipped because
    /// touches count from the bottom and GUI rects from the top. A rect at y 100 with height 50 on
    /// an 800-pixel screen accepts touch y from 650 to 700.
    /// </summary>
    public static bool RepeatButton(Rect rect, Texture2D texture) {

        if(GUI.RepeatButton(rect, texture, defaultStyle))
            return true;
        foreach(Touch touch in Input.touches) {
            if(touch.position.x >= rect.x)
                if(touch.position.x <= rect.x + rect.width)
                    if(touch.position.y >= Screen.height - rect.y - rect.height)
                        if(touch.position.y <= Screen.height - rect.y) {
                            return true;
                        }
        }
        return false;
    }

    public static bool Button(Rect rect, Texture2D texture, bool onEnd = true) {
        return GUI.Button(rect, texture, defaultStyle);
    }
}
