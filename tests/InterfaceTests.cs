/*
 * Exercises the static Interface class: its sizes after Reinit, the optional banner strip read
 * from Resources/banner.txt, and texture lookup from files under Resources/Images/Interface/UI. It
 * also covers the saved accelerometer setting and hit testing of parted and repeat buttons. Tests
 * that write under Resources restore the files in finally and call Reinit again, so later tests
 * see the default layout. Input y counts up from the bottom while GUI rects count down from the
 * top of the 480 pixel height.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class InterfaceTests {
    static readonly string ResourcesFolder = Path.Combine(System.AppContext.BaseDirectory, "Resources");

    [Fact]
    public void SizesFollowTheShortSideAndABannerCutsItsStrip() {
        // Reinit must print no error; on the default screen the button, font and full-screen sizes
        // come out at 60, 40 and 480.
        Assert.DoesNotContain("Error", Console(Interface.Reinit));
        Assert.Equal(60, Interface.defaultButtonSizeX);
        Assert.Equal(40, Interface.TextStyle.fontSize);
        Assert.Equal(480, Interface.FullScreen.height);

        File.WriteAllText(Path.Combine(ResourcesFolder, "banner.txt"), "true");
        try {
            Interface.Reinit();
            Assert.True(Interface.BannerShow);
            // The banner takes 75 pixels off the bottom: usable height drops from 480 to 405, and
            // the banner rect starts at y 405.
            Assert.Equal(405, Interface.FullScreen.height);
            Assert.Equal(405, Interface.bannerRect.y);
            // Touches count from the screen's bottom, banner strip and all.
            Input.touches = new[] { new Touch { position = new Vector2(250, 360) } };
            // Input y 360 is GUI y 120 on the full 480 height, which lies inside the rect's 100 to
            // 150.
            Assert.True(Interface.RepeatButton(new Rect(200, 100, 100, 50), null));
            Input.touches = new Touch[0];
        }
        finally {
            // Writing false back and reinitialising leaves the banner off for the other tests.
            File.WriteAllText(Path.Combine(ResourcesFolder, "banner.txt"), "false");
            Interface.Reinit();
        }
    }

    [Fact]
    public void TexturesAreFoundByPrefixAndByName() {
        string folder = Path.Combine(ResourcesFolder, "Images", "Interface", "UI");
        Directory.CreateDirectory(folder);
        foreach(string name in new[] { "button_left", "button_right", "icon" })
            File.WriteAllBytes(Path.Combine(folder, name + ".png"), new byte[0]);
        try {
            Interface.Reinit();
            // GetTextures matches by name prefix, so both button files come back but icon does
            // not. Sorting makes the check independent of the lookup's order.
            Assert.Equal(new[] { "button_left", "button_right" }, Interface.GetTextures("button").Select(t => t.name).OrderBy(n => n));
            Assert.Equal("icon", Interface.GetTexture("icon").name);
        }
        finally {
            // Deleting the Images folder and reinitialising drops the fake textures again.
            Directory.Delete(Path.Combine(ResourcesFolder, "Images"), true);
            Interface.Reinit();
        }
    }

    [Fact]
    public void ControlsSettingIsOnUntilSavedOff() {
        Interface.LoadControlsSettings();
        // Before any saved value the setting reads as on; saving 0 turns it off on the next load.
        Assert.True(Interface.UseAccelerometer);
        PlayerPrefs.SetInt("UseAccelerometer", 0);
        Interface.LoadControlsSettings();
        Assert.False(Interface.UseAccelerometer);
    }

    [Fact]
    public void PartedButtonsClickOverAllPartsAndRepeatButtonsHoldUnderATouch() {
        Rect center = new Rect(200, 100, 100, 50);
        Texture2D part = new Texture2D(1, 1);
        Input.mouseDown = true;
        // GUI y 120 is input y 360; the click area runs from x 110 to 390.
        Input.mousePosition = new Vector3(120, 360, 0);
        // The 90 is each side part's width, so the click area is the center rect widened by 90 on
        // both sides.
        Assert.True(Interface.DrawPartedButton(center, part, part, part, "GO", 90));
        Assert.Contains(GUI.drawn, d => d.text == "GO");
        Input.mousePosition = new Vector3(395, 360, 0);
        // x 395 lies just past the right part.
        Assert.False(Interface.DrawPartedButton(center, part, part, part, "GO", 90));
        Input.mouseDown = false;

        Input.touches = new[] { new Touch { position = new Vector2(250, 360) } };
        // RepeatButton answers to a held touch without a mouse press. Input y 300 is GUI y 180,
        // below the rect's bottom edge at 150, so it misses.
        Assert.True(Interface.RepeatButton(center, part));
        Input.touches = new[] { new Touch { position = new Vector2(250, 300) } };
        Assert.False(Interface.RepeatButton(center, part));
        // Clearing the touches keeps them from leaking into later tests.
        Input.touches = new Touch[0];
    }

    [Fact]
    public void AScreenSubclassIsInitedAtStartAndDraws() {
        Fresh();
        new GameObject("Screen").AddComponent<InterfaceChildExample>();
        Engine.Frame(0.02f);
        // One frame must both initialise the subclass and draw its TEST label at the expected
        // rect.
        Assert.Contains(GUI.drawn, d => d.text == "TEST" && d.rect.x == 266 && d.rect.y == 160 && d.rect.width == 266);
    }
}
