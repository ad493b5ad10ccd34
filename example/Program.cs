// The host's part of the engine, and no more: it loads level 1, builds it as its scene would,
// then plays the moves read from standard input and prints what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
    public const float FrameSeconds = 0.02f;

    public static void Main() {
        // The device has the ad service installed.
        Assembly.Load("com.am.events");
        Application.levelNames = new[] { "menu", "level1" };
        CustomResourcesManager.Instance.gameObject.AddComponent<FullScreenBannerCustom>().DebugMode = true;
        LevelLoader.LoadLevel(0);
        Level level = Level.Build();
        Wait(FrameSeconds);
        string line;
        while((line = Console.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
            string command = words.Length > 0 && !n.Any(float.IsNaN) ? words[0] : null;
            if(command == "swipe" && n.Length == 4)
                Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
            else if(command == "tap" && n.Length == 2)
                Tap(new Vector2(n[0], n[1]));
            else if(command == "wait" && n.Length == 1)
                Wait(n[0]);
            else {
                Console.WriteLine("? " + line);
                continue;
            }
            Console.WriteLine("> " + line);
            foreach(var item in GUI.drawn)
                Console.WriteLine("  " + item.rect + " " + (item.text != null ? "\"" + item.text + "\"" : "[" + (item.image.name ?? "texture") + "]"));
            Vector3 bar = level.Bar.transform.localPosition, scale = level.Bar.transform.localScale;
            Console.WriteLine(FormattableString.Invariant($"  HP bar: width {scale.x:0.##} at x {bar.x:0.##}"));
        }
    }

    /// <summary>A finger down at from, up at to on the next frame; screen pixels, y up.</summary>
    public static void Swipe(Vector2 from, Vector2 to) {
        Input.touches = new[] { new Touch { position = from, phase = TouchPhase.Began } };
        Engine.Frame(FrameSeconds);
        Input.touches = new[] { new Touch { position = to, phase = TouchPhase.Ended } };
        Engine.Frame(FrameSeconds);
    }

    public static void Tap(Vector2 at) {
        Input.mousePosition = at;
        Input.mouseDown = true;
        Engine.Frame(FrameSeconds);
    }

    public static void Wait(float seconds) {
        for(float t = 0; t < seconds; t += FrameSeconds)
            Engine.Frame(FrameSeconds);
    }
}

/// <summary>
/// Level 1 as its scene holds it: camera, the swipe plane, the target with its parts, feet and
/// health bar, the game's managers and the two bullet prefabs.
/// </summary>
public class Level {
    public GameObject Camera, Plane, Target, Bar, Ball, Arrow, Scores;
    public GameObject[] Parts, Feet;

    public static Level Build() {
        Level level = new Level();
        level.Camera = new GameObject("Main Camera") { tag = "MainCamera" };
        level.Camera.AddComponent<Camera>();
        level.Camera.transform.position = new Vector3(0, 0, -10);

        level.Plane = new GameObject("Pseudo2DPlane");
        level.Plane.AddComponent<Collider>().size = new Vector3(100, 100, 0.1f);

        level.Target = new GameObject("Target");
        level.Target.transform.position = new Vector3(0, 0, 5);
        level.Parts = new[] { Part(level, "Head", 0, 1), Part(level, "Body", 0, 0) };
        level.Feet = new[] { Part(level, "LeftFoot", -0.3f, -1), Part(level, "RightFoot", 0.3f, -1) };

        GameObject hp = new GameObject("HPBar");
        hp.transform.position = new Vector3(0, 2, 5);
        level.Bar = new GameObject("Bar");
        level.Bar.transform.parent = hp.transform;
        level.Bar.transform.localPosition = new Vector3(-2.5f, 0, 0);
        level.Bar.transform.localScale = new Vector3(1, 0.1f, 0.1f);
        HPBar bar = hp.AddComponent<HPBar>();
        bar.hpBar = level.Bar;
        bar.MainCamera = level.Camera.transform;

        level.Scores = new GameObject("Scores") { prefab = true };
        level.Scores.AddComponent<ScoresTextScript>();
        level.Scores.AddComponent<LifetimeDestroyer>().LifeTime = 1;
        level.Ball = Bullet(level, "Ball");
        level.Arrow = Bullet(level, "Arrow");

        Shoot shoot = level.Target.AddComponent<Shoot>();
        shoot.BulletPrefab = level.Ball;
        shoot.Targets = level.Parts.Select(p => p.transform).ToArray();
        shoot.Foots = level.Feet.Select(f => f.transform).ToArray();
        shoot.Body = level.Parts[1].transform;
        shoot.DeathSound = new AudioClip { name = "death" };

        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.BulletPrefabs = new[] { level.Ball, level.Arrow };
        manager.BulletButtonTextures = new[] { new Texture2D(1, 1) { name = "ball button" }, new Texture2D(1, 1) { name = "arrow button" } };
        manager.HitSound = new AudioClip { name = "hit" };

        new GameObject("UserInterface").AddComponent<UserInterface>();
        GameObject sounds = new GameObject("SoundPlayer");
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<SoundPlayer>().Sounds = new[] { "click", "hit", "throw", "death" }.Select(s => new AudioClip { name = s }).ToArray();
        new GameObject("FadeIn").AddComponent<FadeIn>();
        return level;
    }

    static GameObject Part(Level level, string name, float x, float y) {
        GameObject part = new GameObject(name) { tag = "Target" };
        part.transform.parent = level.Target.transform;
        part.transform.position = new Vector3(x, y, 5);
        part.AddComponent<Rigidbody>().useGravity = false;
        part.AddComponent<Collider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        return part;
    }

    static GameObject Bullet(Level level, string name) {
        GameObject prefab = new GameObject(name) { prefab = true };
        bullet b = prefab.AddComponent<bullet>();
        b.ScoresPrefab = level.Scores;
        b.BulletSound = new AudioClip { name = "throw" };
        prefab.AddComponent<Rigidbody>().useGravity = false;
        prefab.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        return prefab;
    }
}
