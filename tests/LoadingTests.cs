/*
 * Follows a FullScreenBannerCustom kept with DontDestroyOnLoad and set to debug mode across scene
 * loads. A load through LevelLoader made before the ad assembly is loaded shows the
 * class-not-found message as its label. After Assembly.Load the same call prints one interstitial
 * and shows Success!, while a direct load of the menu prints none.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Scene;

public class LoadingTests {
    [Fact]
    public void EachLevelLoadButTheMenuShowsAnInterstitial() {
        Fresh();
        GameObject persistent = new GameObject("Banner");
        // Kept across loads so it sees each level load below.
        Object.DontDestroyOnLoad(persistent);
        persistent.AddComponent<FullScreenBannerCustom>().DebugMode = true;

        // Off the device the ad class is missing: the label keeps the error's message.
        LevelLoader.LoadLevel(0);
        Engine.Frame(0.02f);
        Assert.Contains(GUI.drawn, d => d.text == "java.lang.ClassNotFoundException: com.am.events.Event");

        Assembly.Load("com.am.events");
        string output = Console(() => {
            LevelLoader.LoadLevel(0);
            Engine.Frame(0.02f);
        });
        Assert.Equal("level1", Application.loadedLevelName);
        // Exactly one interstitial line is printed for this one load.
        Assert.Single(output.Split('\n'), line => line.Contains("interstitial shown"));
        Assert.Contains(GUI.drawn, d => d.text == "Success!");

        // Application.LoadLevel(0) lands on the menu, which gets no interstitial.
        output = Console(() => Application.LoadLevel(0));
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.DoesNotContain("interstitial", output);
        // The engine's state is static, so the banner is destroyed and a frame run to keep it out
        // of later tests.
        Object.Destroy(persistent);
        Engine.Frame(0.02f);
    }
}
