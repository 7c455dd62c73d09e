using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a new level, as the example builds it, and no saved values.</summary>
public abstract class LevelTest
{
    protected readonly Level level;
    protected readonly Vector2 Aim = new Vector2(900, 500);

    protected LevelTest()
    {
        PlayerPrefs.DeleteAll();
        level = new Level();
    }

    protected __ManMenu Menu => level.Get<__ManMenu>(level.GameManObj);
    protected __ManBullets Bullets => level.Get<__ManBullets>(level.GameManObj);
    protected LineRenderer Line => level.Get<LineRenderer>(level.Cannon);
    protected Renderer Sheet => level.Get<Renderer>(level.AimingSheet);
    protected Rigidbody2D ShellBody => level.Get<Rigidbody2D>(level.Shell);
    protected Vector3 Target => level.AimingTarget.transform.position;

    /// <summary>A finger down near the cannon and moved to the aim.</summary>
    protected void Drag()
    {
        level.Touch(level.NearCannon, TouchPhase.Began);
        level.Touch(Aim, TouchPhase.Moved);
    }

    protected void Fire()
    {
        Drag();
        level.Touch(Aim, TouchPhase.Ended);
    }

    protected void StepUntilLanded()
    {
        for (int i = 0; i < 1000 && !ShellBody.isKinematic; i++)
            level.Step();
    }

    protected void Wait(float seconds) => level.Step((int)System.Math.Round(seconds / Level.FrameTime));
}
