using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs that need no web service: footsteps (M9), water (M10) and the trigger (M11).
public class SceneTests
{
    readonly List<string> log = new List<string>();

    public SceneTests()
    {
        Engine.Reset();
        Engine.Log = log.Add;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame();
    }

    [Fact]
    public void FootstepsPlayWhileWalkingOnTheGround()
    {
        GameObject speler = new GameObject("Speler");
        CharacterController controller = speler.AddComponent<CharacterController>();
        controller.isGrounded = true;
        speler.AddComponent<AudioSource>();
        speler.AddComponent<voetstap>().walkSounds = new[] { new AudioClip { name = "stap1" }, new AudioClip { name = "stap2" } };
        Frames(50);
        Assert.Empty(log);
        controller.velocity = new Vector3(1.5f, 0f, 0f);
        Frames(100);
        Assert.InRange(log.Count, 3, 5);
        Assert.All(log, line => Assert.Matches("^sound: stap[12]$", line));
    }

    [Fact]
    public void WaterScaleWavesWithTime()
    {
        GameObject plane = new GameObject("Water");
        plane.AddComponent<Renderer>();
        plane.AddComponent<water>();
        Frames(1);
        Assert.Equal(1.02f, plane.renderer.material.mainTextureScale.x, 3);
        Frames(79);
        Assert.Equal(1f + Mathf.Cos(1.58f) * 0.02f, plane.renderer.material.mainTextureScale.x, 3);
        Assert.Equal(1f + Mathf.Sin(1.58f) * 0.02f, plane.renderer.material.mainTextureScale.y, 3);
    }

    [Fact]
    public void TriggerGreetsOnEnterAndLeave()
    {
        GameObject zone = new GameObject("Trigger");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<testje>();
        Collider speler = new GameObject("Speler").AddComponent<CharacterController>();
        zone.SendMessage("OnTriggerEnter", speler);
        zone.SendMessage("OnTriggerExit", speler);
        Assert.Equal(new[] { "Hallo", "Dag" }, log);
    }
}
