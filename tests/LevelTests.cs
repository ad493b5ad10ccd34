/*
 * Plays level 1 through simulated input. Most tests rebuild the level, swipe or tap through the
 * Program helpers, let time pass, then check the thrown bullet, the target's health, drawn texts
 * and printed sound lines. A hit counts only once the ball is past its launch plane. Each hit
 * deals 50, so two hits kill, and after the kill a further throw deals nothing but the win screen
 * follows. The last test builds its own scene to check a Collectioner counting tagged objects into
 * a UserInterface.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>Level 1 as the example builds it: throwing, hits, the kill and the win screen.</summary>
public class LevelTests {
    /// <summary>
    /// Screen positions with y counted from the bottom; a swipe from Below to Center runs 200
    /// pixels up.
    /// </summary>
    static readonly Vector2 Below = new Vector2(400, 40), Center = new Vector2(400, 240);

    static Level Start() {
        Fresh();
        Level level = Level.Build();
        // Tagging both bullet templates lets the tests find a thrown bullet with
        // FindGameObjectsWithTag.
        level.Ball.tag = level.Arrow.tag = "Bullet";
        // One frame lets the level's components start before any input arrives.
        Engine.Frame(0.02f);
        return level;
    }

    static bool Shows(string text) => GUI.drawn.Any(d => d.text == text);

    [Fact]
    public void ASwipeOnThePlaneThrowsTheBulletAtATargetPart() {
        Level level = Start();
        Program.Swipe(Below, Center);
        bullet ball = GameObject.FindGameObjectsWithTag("Bullet").Single().GetComponent<bullet>();
        Assert.Equal("Ball", ball.Name);
        // The thrown ball is expected to start at (0,-2,-0.05).
        Assert.True(ball.transform.position == new Vector3(0, -2, -0.05f));
        // Two world units of swipe times BulletSpeedAccel 5.
        Assert.Equal(10, ball.Speed, 3);
        Assert.Contains(ball.Target.gameObject, level.Parts);
        Engine.Frame(0.02f);
        // After one frame the ball flies straight at its chosen part at its speed of 10.
        Assert.True(ball.rigidbody.velocity == (ball.Target.position - new Vector3(0, -2, -0.05f)).normalized * 10);
    }

    [Fact]
    public void AShortSwipeOrAPausedGameThrowsNothing() {
        Start();
        // A 30 by 30 pixel swipe is too short to throw.
        Program.Swipe(Below, Below + new Vector2(30, 30));
        // A second finger's short swipe ends after the first finger has lifted.
        Input.touches = new[] { new Touch { position = Below, phase = TouchPhase.Began }, new Touch { fingerId = 1, position = Center, phase = TouchPhase.Began } };
        Engine.Frame(0.02f);
        Input.touches = new[] { new Touch { position = Below, phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = Center, phase = TouchPhase.Moved } };
        Engine.Frame(0.02f);
        Input.touches = new[] { new Touch { fingerId = 1, position = Center + new Vector2(30, 30), phase = TouchPhase.Ended } };
        Engine.Frame(0.02f);
        Time.timeScale = 0;
        // With time stopped, even a full swipe throws nothing.
        Program.Swipe(Below, Center);
        Time.timeScale = 1;
        // None of the attempts above may leave a bullet behind.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void AHitDealsDamageShowsItAndShrinksTheBarFromItsSide() {
        Level level = Start();
        Program.Swipe(Below, Center);
        Frames(2);
        // The ball has crossed the plane it was thrown from, which deals nothing.
        Assert.Equal(100, GameManager.Instance.TargetHealth);
        // Wait(1) covers the flight to the target: the hit takes 50 off, plays the hit sound and
        // shows -50.
        string sounds = Console(() => Program.Wait(1));
        Assert.Equal(50, GameManager.Instance.TargetHealth);
        Assert.Contains("Sound: hit", sounds);
        Assert.True(Shows("-50"));
        // The health bar's x scale halves to 0.5 and its local x ends at 0.
        Assert.Equal(0.5f, level.Bar.transform.localScale.x, 3);
        Assert.Equal(0, level.Bar.transform.localPosition.x, 3);
        bullet ball = GameObject.FindGameObjectsWithTag("Bullet").Single().GetComponent<bullet>();
        // After its hit, a ball keeps no enabled collider and stays unparented.
        Assert.False(ball.collider.enabled);
        Assert.Null(ball.transform.parent);
    }

    [Fact]
    public void TheButtonsPickTheBulletAndAnArrowSticks() {
        Level level = Start();
        // A tap at input (160,420), near the top, is the arrow button and plays a click.
        Assert.Contains("Sound: click", Console(() => Program.Tap(new Vector2(160, 420))));
        Assert.Same(level.Arrow, Shoot.Instance.BulletPrefab);
        Program.Swipe(Below, Center);
        Program.Wait(1);
        bullet arrow = GameObject.FindGameObjectsWithTag("Bullet").Single().GetComponent<bullet>();
        // An arrow sticks by becoming a kinematic child of the part it hit.
        Assert.Same(arrow.Target, arrow.transform.parent);
        Assert.True(arrow.rigidbody.isKinematic);
        // The button at x 60 picks the ball again.
        Program.Tap(new Vector2(60, 420));
        Assert.Same(level.Ball, Shoot.Instance.BulletPrefab);
    }

    [Fact]
    public void AtZeroHealthTheTargetCollapsesAndTheWinScreenFollows() {
        Level level = Start();
        Program.Swipe(Below, Center);
        // Two hits of 50 take the health from 100 to 0.
        Program.Wait(1);
        Program.Swipe(Below, Center);
        string sounds = Console(() => Program.Wait(1));
        Assert.Equal(0, GameManager.Instance.TargetHealth);
        Assert.Contains("Sound: death", sounds);
        // The kill lowers the listener volume to 0.3, drops the first part below y 0.5 and turns
        // gravity off on the feet, leaving the first foot at (-0.3,-1,5).
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.True(level.Parts[0].transform.position.y < 0.5f);
        Assert.All(level.Feet, f => Assert.False(f.GetComponent<Rigidbody>().useGravity));
        Assert.True(level.Feet[0].transform.position == new Vector3(-0.3f, -1, 5));
        // The win screen does not appear at the moment of the kill.
        Assert.False(Shows("You win!"));

        // A throw after the kill deals nothing and health stays at 0; within three seconds the win
        // screen appears.
        Program.Swipe(Below, Center);
        sounds = Console(() => Program.Wait(3));
        Assert.DoesNotContain("Sound: hit", sounds);
        Assert.Equal(0, GameManager.Instance.TargetHealth);
        Assert.True(Shows("You win!"));
    }

    [Fact]
    public void CollectingCountsTaggedObjectsDestroysThemAndWins() {
        Fresh();
        UserInterface ui = new GameObject("UserInterface").AddComponent<UserInterface>();
        GameObject basket = new GameObject("Basket");
        basket.AddComponent<Collider>();
        Collectioner collectioner = basket.AddComponent<Collectioner>();
        // Only objects tagged Coin count, so the total starts at 0/2 for the two coins.
        collectioner.ObjectTag = "Coin";
        collectioner.ShowInfo = true;
        // Each collected object spawns one copy of this explosion template.
        collectioner.Explosion = new GameObject("Explosion") { prefab = true, tag = "Explosion" };
        GameObject[] items = new[] { "Coin", "Coin", "Untagged" }.Select((tag, i) => {
            GameObject item = new GameObject("item") { tag = tag };
            // The items start at x 5, 10 and 15, away from the basket at the origin.
            item.transform.position = new Vector3(5 + 5 * i, 0, 0);
            item.AddComponent<Rigidbody>().useGravity = false;
            item.AddComponent<Collider>();
            return item;
        }).ToArray();
        Engine.Frame(0.02f);
        Assert.Equal("0/2", ui.LeftUpText);

        // Moving an untagged item and one coin into the basket counts only the coin. The result is
        // 1/2, one coin left, one explosion and still Game mode.
        items[2].transform.position = Vector3.zero;
        items[0].transform.position = Vector3.zero;
        Frames(2);
        Assert.Equal("1/2", ui.LeftUpText);
        Assert.True(Shows("1/2"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Explosion"));
        Assert.Equal(InterfaceMode.Game, ui.Mode);

        // The second coin completes the count, which switches the mode to Win and draws the win
        // text.
        items[1].transform.position = Vector3.zero;
        Frames(2);
        Assert.Equal("2/2", ui.LeftUpText);
        Assert.Equal(InterfaceMode.Win, ui.Mode);
        Assert.True(Shows("You win!"));
    }
}
