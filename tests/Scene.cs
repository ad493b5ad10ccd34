using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene {
    /// <summary>Loads level 1 empty, as a scene load leaves it.</summary>
    public static void Fresh() {
        Application.levelNames = new[] { "menu", "level1" };
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }

    public static void Frames(int count, float seconds = 0.02f) {
        for(int i = 0; i < count; i++)
            Engine.Frame(seconds);
    }

    /// <summary>What the console shows while the action runs.</summary>
    public static string Console(Action action) {
        TextWriter old = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try {
            action();
        }
        finally {
            System.Console.SetOut(old);
        }
        return output.ToString();
    }
}
