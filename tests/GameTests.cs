/*
 * Loads a scene through Program.Load, steps Engine.Frame and checks what the scripts did to
 * positions, tags, HUD text and the lock's static counters. Load returns the first component of
 * the asked type after its frames, and Run holds the mouse flag fixed for all of its frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using Vector3 = System.Numerics.Vector3;

public class GameTests
{
    static GameObject[] Keys => GameObject.FindGameObjectsWithTag("Key");

    static T Load<T>(int frames, int scene = 1)
    {
        Program.Load(scene);
        Run(frames);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static void Run(int frames, bool button = false)
    {
        // Input.lastMouseButton is copied at the end of each frame, so a held button reads as
        // pressed down only in the first of these frames.
        Input.mouseButton = button;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    [Fact]
    public void MenuOpensTheLinkAndStartsTheGame()
    {
        var menu = Load<goToLink>(0, 0);
        var output = new System.IO.StringWriter();
        Console.SetOut(output);
        menu.Link("https://example.org/");
        Assert.Equal("https://example.org/", output.ToString().Trim());
        menu.StartGame();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<lockScript>());
    }

    [Fact]
    public void KeyGetsOneShapeAndTeethOfOneTypeAndFallsAway()
    {
        var key = Load<keyGenerator>(2).gameObject;
        // Skip(1) drops the key's own Transform, and the names must then read like
        // Part3Part1Part1: one of Part2 to Part4, then optionally Part0 or Part1 repeated one to
        // five times.
        Assert.Matches(@"^Part[2-4](Part([01])(Part\2){0,4})?$", string.Concat(key.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject.name)));
        key.transform.position = new Vector3(0, -21, 0);
        Run(1);
        Assert.False(key);
    }

    [Fact]
    public void SpitterPreviewsACopyOfTheRightKey()
    {
        var preview = Load<keyPreview>(6);
        var copy = Keys.Last();
        Assert.Equal(preview.holder.position, copy.transform.position);
        Assert.All(copy.GetComponentsInChildren<Renderer>(), r => Assert.Same(preview.mats, r.materials));
        Assert.Null(copy.GetComponent<keyGenerator>());
    }

    [Fact]
    public void PickUpCarriesAKeyAhead()
    {
        var grabber = Load<pickUp>(6);
        var key = Keys[0].transform;
        key.position = grabber.transform.position + new Vector3(0, 0, 3);
        Run(30, true);
        Assert.True(Vector3.Distance(key.position, grabber.follow.position) < 0.1f);
    }

    [Fact]
    public void FollowFaceChasesItsTarget()
    {
        var chaser = Load<followFace>(30);
        Assert.True(Vector3.Distance(chaser.transform.position, chaser.follow.position) < 0.1f);
    }

    [Fact]
    public void LockRejectsAWrongKeyAndOpensForTheRightOne()
    {
        var theLock = Load<lockScript>(6);
        var wrong = Keys.First(k => k != lockScript.theKey).GetComponent<Rigidbody>();
        var (tries, door) = (lockScript.totalTries, theLock.door.position.Y);
        wrong.transform.position = theLock.transform.position;
        Run(120);
        Assert.False(wrong.isKinematic);
        lockScript.theKey.transform.position = theLock.transform.position;
        Run(130);
        var time = lockScript.totalTime;
        // Over these 340 frames totalTime must stay as read, the door must rise 2.7 and tries must
        // have grown by 2 across the two keys.
        Run(340);
        Assert.True(theLock.doorsound.isPlaying);
        Assert.Equal((door + 2.7f, time, tries + 2), (theLock.door.position.Y, lockScript.totalTime, lockScript.totalTries));
    }

    [Fact]
    public void HudShowsTimeAndTries()
    {
        var hud = Load<displayText>(0);
        (lockScript.totalTime, lockScript.totalTries) = (125.7f, 3);
        Run(1);
        // 125.7 s is 2 min 5.7 s, so the time must show as 2:05.
        Assert.Equal("Total time: 2:05 Total tries: 3", hud.timeDisplay.text + " " + hud.triesDisplay.text);
    }

    [Fact]
    public void ClickMovesTheAgentToWhereTheRayHits()
    {
        var agent = Load<NavMeshAgent>(0);
        // Worked: the ray leaves the camera at (0, 1.5, -5) heading (0, -300, 519.6) and meets the
        // floor top at y 0 after dropping 1.5, having gone 1.5 × 519.6 / 300 ≈ 2.598 in z.
        Input.mousePosition = new Vector3(400, 0, 0);
        Run(1, true);
        Assert.Equal(-5 + 1.5f * MathF.Sqrt(3), agent.destination.Z, 3);
    }
}
