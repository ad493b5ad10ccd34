/*
 * Checks the small per-frame components one at a time. Each test starts from an empty level with
 * Fresh and adds a component to a new GameObject. It then advances simulated time with
 * Engine.Frame or Frames and reads positions, pixels, drawn GUI items or tagged objects. The last
 * test needs no scene and calls RandomFactory and Rnd directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class EngineJobsTests {
    [Fact]
    public void FadeInFadesOverTheFirstSecondsThenDrawsNothing() {
        Fresh();
        new GameObject("FadeIn").AddComponent<FadeIn>();
        Engine.Frame(0.5f);
        // The fade draws one textured item. The test keeps that texture and rereads its pixel
        // after later frames, so the alpha must change in place.
        Texture2D black = GUI.drawn.Single(d => d.image != null).image;
        Assert.Equal(0.75f, black.GetPixel(0, 0).a, 3);
        Engine.Frame(0.5f);
        // Half a second in, alpha is expected at 0.75; after the second half-second it is 0.375.
        Assert.Equal(0.375f, black.GetPixel(0, 0).a, 3);
        // Two more one-second frames bring the total to three seconds, after which nothing with an
        // image is drawn.
        Frames(2, 1);
        Assert.DoesNotContain(GUI.drawn, d => d.image != null);
    }

    [Fact]
    public void SplineMoveArcsAboveTheMidpointAndItsPreviewFollowsTheTarget() {
        Fresh();
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(10, 0, 0);
        SplineMove move = new GameObject("mover").AddComponent<SplineMove>();
        move.target = target.transform;
        // The later tagged search is expected to find only the preview copies, not this template.
        move.spherePrefab = new GameObject("sphere") { prefab = true, tag = "Preview" };
        move.SpheresCount = 5;
        Engine.Frame(0.02f);
        // With the mover at the origin and the target ten units along x, the control point is the
        // midpoint raised by 5. The checked points fit a quadratic Bézier: t = 0.5 gives
        // 0.5·(5,5,0) + 0.25·(10,0,0) = (5,2.5,0).
        Assert.True(move.curve.b == new Vector3(5, 5, 0));
        Assert.True(move.curve.GetPoint(0) == Vector3.zero);
        Assert.True(move.curve.GetPoint(1) == new Vector3(10, 0, 0));
        Assert.True(move.curve.GetPoint(0.5f) == new Vector3(5, 2.5f, 0));

        move.ShowPreview();
        // Moving the target after ShowPreview must move the spheres on the next frame.
        target.transform.position = new Vector3(20, 0, 0);
        Engine.Frame(0.02f);
        GameObject[] spheres = GameObject.FindGameObjectsWithTag("Preview");
        Assert.Equal(5, spheres.Length);
        // With the target at x 20, these values fit control point (10,10,0) with sphere i at t =
        // i/5. For example, t = 0.2 gives 0.32·(10,10,0) + 0.04·(20,0,0) = (4,3.2,0), and t = 0.8
        // gives 0.32·(10,10,0) + 0.64·(20,0,0) = (16,3.2,0).
        Assert.True(spheres[1].transform.position == new Vector3(4, 3.2f, 0));
        Assert.True(spheres[4].transform.position == new Vector3(16, 3.2f, 0));

        move.HidePreview();
        // Hiding keeps the spheres but parks each one at -9999 on every axis.
        Assert.All(spheres, s => Assert.True(s.transform.position == new Vector3(-9999, -9999, -9999)));
    }

    [Fact]
    public void RotatorsSpinInPlaceAboutTheBoundsCenterAndAroundAPoint() {
        Fresh();
        GameObject inPlace = new GameObject("in place");
        inPlace.transform.position = new Vector3(1, 0, 0);
        // Speed is degrees per second here: one one-second frame turns each object 90 degrees
        // about the y axis.
        inPlace.AddComponent<RotatorScript>().Speed = 90;
        GameObject offCenter = new GameObject("off center");
        // The mesh center sits one unit along x from the object, so bounds-center mode swings the
        // object around that point instead of turning it in place.
        offCenter.AddComponent<Renderer>().meshCenter = new Vector3(1, 0, 0);
        RotatorScript bounds = offCenter.AddComponent<RotatorScript>();
        bounds.Speed = 90;
        bounds.BoundsCenterMode = true;
        GameObject orbiting = new GameObject("orbiting");
        orbiting.transform.position = new Vector3(2, 0, 0);
        RotateAroundScript around = orbiting.AddComponent<RotateAroundScript>();
        around.RotatePoint = new GameObject("point").transform;
        around.Speed = 90;

        Engine.Frame(1);
        // After a 90 degree turn: in place, forward goes from +z to +x. The origin turned about
        // (1,0,0) ends at (1,0,1). (2,0,0) turned about the origin ends at (0,0,-2).
        Assert.True(inPlace.transform.position == new Vector3(1, 0, 0));
        Assert.True(inPlace.transform.forward == new Vector3(1, 0, 0));
        Assert.True(offCenter.transform.position == new Vector3(1, 0, 1));
        Assert.True(orbiting.transform.position == new Vector3(0, 0, -2));
    }

    [Fact]
    public void WaterScrollsEachPhysicsStep() {
        Fresh();
        GameObject water = new GameObject("water");
        Renderer renderer = water.AddComponent<Renderer>();
        water.AddComponent<WaterSimpleScript>().offestValue = new Vector2(0.1f, 0.2f);
        // Two frames add the offset twice, so (0.1,0.2) becomes (0.2,0.4).
        Frames(2);
        Assert.Equal(0.2f, renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(0.4f, renderer.material.mainTextureOffset.y, 4);
    }

    [Fact]
    public void LifetimeDestroyerRemovesTheObjectAfterItsLifeTime() {
        Fresh();
        new GameObject("short lived") { tag = "Finish" }.AddComponent<LifetimeDestroyer>().LifeTime = 1;
        // Three half-second frames reach 1.5 s and the object is still there; the fourth frame, at
        // 2 s, removes it.
        Frames(3, 0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Finish"));
        Engine.Frame(0.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Finish"));
    }

    [Fact]
    public void RandomHelpersPickMembersAndTheFactoryGivesNullOutOfRange() {
        GameObject a = new GameObject("a") { prefab = true }, b = new GameObject("b") { prefab = true };
        RandomFactory factory = new RandomFactory { Objects = new[] { a, b } };
        Assert.Same(b, factory.Get(1));
        // Indexes past either end give null rather than throwing.
        Assert.Null(factory.Get(2));
        Assert.Null(factory.Get(-1));
        Assert.Contains(factory.GetRandom(), factory.Objects);
        // An empty list gives null from GetRandom.
        Assert.Null(new RandomFactory { Objects = new GameObject[0] }.GetRandom());
        // Rnd is checked both on an array and on a lazily generated sequence.
        Assert.Contains(new[] { 1, 2, 3 }.Rnd(), new[] { 1, 2, 3 });
        Assert.Contains(Enumerable.Range(1, 3).Rnd(), new[] { 1, 2, 3 });
    }
}
