/*
 * Checks aiming, firing, camera tracking, block destruction and timed effects by feeding touches
 * and collision messages into a fresh level and stepping it. A drag near the cannon moves the
 * aiming target, lifting the finger fires the shell, and the camera follows the shell, holds at
 * the impact and then returns to the left limit. Block tests send trigger and collision messages
 * by hand and read back tags and sprites after a step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Aiming, firing, the camera, the blocks and the effects.</summary>
public class ShootingTests : LevelTest
{
    [Fact]
    public void AimFollowsTheFirstFingerWhileDown()
    {
        level.Play();
        Drag();
        Vector3 world = Camera.main.ScreenToWorldPoint(Aim);
        // While the finger is down the target sits 5 units left of the finger's world point, and
        // the line end uses the target at a z of -0.01; after release that z becomes 0.1.
        Assert.Equal(world.x - 5, Target.x, 3);
        Assert.Equal(world.y, Target.y, 3);
        Assert.Equal(new Vector3(Target.x, Target.y, -0.01f), Line.GetPosition(1));
        Assert.True(Sheet.enabled && level.Get<Renderer>(level.RedCurser).enabled);

        level.Touch(Aim, TouchPhase.Ended);
        Assert.False(Sheet.enabled || level.Get<Renderer>(level.RedCurser).enabled);
        Assert.Equal(0.1f, Line.GetPosition(1).z);
    }

    [Fact]
    public void AimIsClampedToTheBoxInFrontOfTheCannon()
    {
        level.Play();
        // A touch at the screen origin is clamped to the lower corner of the box, which is the
        // cannon's own position.
        level.Touch(Vector2.zero, TouchPhase.Began);
        Assert.Equal(level.Cannon.transform.position, Target);
    }

    [Theory]
    [InlineData("hidden"), InlineData("paused"), InlineData("camera away"), InlineData("shell flying")]
    public void AimHolds(string why)
    {
        level.Step();
        if (why != "hidden") level.Get<__AimingScript>(level.AimingTarget).ShowAimingSheetShowable();
        if (why == "paused") level.Get<_ManagerScript>(level.GameManObj).paused = true;
        if (why == "camera away")
        {
            level.Get<__CameraTargetScript>(level.MainCamera).MoveCamera = false;
            level.MainCamera.transform.position = new Vector3(4, 0);
        }
        if (why == "shell flying") ShellBody.isKinematic = false;
        Vector3 before = Target;
        Drag();
        Assert.Equal(before, Target);
        Assert.False(Sheet.enabled);
    }

    [Fact]
    public void TouchAimFollowsTheFingerInsideItsBox()
    {
        var aim = new GameObject("TouchAim");
        var touchAim = aim.AddComponent<TouchAim>();
        touchAim.Target = aim.transform;
        touchAim.CannonPos = level.Cannon;
        touchAim.Line = Line;
        level.Touch(Aim, TouchPhase.Began);
        Vector3 world = Camera.main.ScreenToWorldPoint(Aim);
        // The x stays pinned at 6 while the y follows the finger.
        Assert.Equal(new Vector3(-6 + 12, world.y), aim.transform.position);
        Assert.True(Sheet.enabled);
        Assert.Equal(-0.01f, Line.GetPosition(1).z);

        level.Touch(Aim, TouchPhase.Ended);
        Assert.False(Sheet.enabled);
        Assert.Equal(0.1f, Line.GetPosition(1).z);
    }

    [Fact]
    public void CannonTurnsToTheTarget()
    {
        // A target one unit right and one unit up gives 45 degrees, so the heading is (√0.5,
        // √0.5).
        level.AimingTarget.transform.position = level.Cannon.transform.position + new Vector3(1, 1);
        level.Step();
        Vector3 heading = level.Cannon.transform.rotation * Vector3.right;
        Assert.Equal(System.MathF.Sqrt(0.5f), heading.x, 4);
        Assert.Equal(System.MathF.Sqrt(0.5f), heading.y, 4);
    }

    [Fact]
    public void LiftOfALiveAimFiresTheShellTowardTheTarget()
    {
        level.Play();
        Fire();
        // One shot takes the count from 3 to 2, and the horizontal speed is the target's x
        // distance from the cannon times the shell's power.
        Assert.Equal(2, Bullets.NumOfBullets);
        Assert.Equal("2", Menu.TextBullets.text);
        Assert.False(ShellBody.isKinematic);
        float power = level.Get<_Bullet_Controls>(level.Shell).ShootingPower;
        Assert.Equal((Target.x - level.Cannon.transform.position.x) * power, ShellBody.velocity.x, 3);
        Assert.True(ShellBody.velocity.y > 0);
    }

    [Theory]
    [InlineData("second finger"), InlineData("no bullets")]
    public void NothingFires(string why)
    {
        level.Play();
        if (why == "no bullets") Bullets.NumOfBullets = 0;
        Drag();
        if (why == "second finger")
            level.Step(1, new Touch { position = Aim, phase = TouchPhase.Moved }, new Touch { fingerId = 1, phase = TouchPhase.Began });
        level.Touch(Aim, TouchPhase.Ended);
        Assert.True(ShellBody.isKinematic);
        Assert.Equal(why == "no bullets" ? 0 : 3, Bullets.NumOfBullets);
    }

    [Fact]
    public void CameraFollowsTheShellThenHoldsAndComesBack()
    {
        level.Play();
        Fire();
        Wait(1);
        float shellX = level.Shell.transform.position.x;
        level.Step();
        // The camera takes the shell's x from the step before and the left limit's y.
        Assert.Equal(new Vector3(shellX, level.CamLeftLimit.transform.position.y), level.MainCamera.transform.position);

        StepUntilLanded();
        float impactX = level.MainCamera.transform.position.x;
        Assert.True(level.Get<__AimingScript>(level.AimingTarget).CameraHult);
        // After impact the camera holds for more than 0.9 s and is back at the left limit by 1.1
        // s, and aiming works again.
        Wait(0.9f);
        Assert.Equal(impactX, level.MainCamera.transform.position.x);
        Wait(0.2f);
        Assert.Equal(level.CamLeftLimit.transform.position.x, level.MainCamera.transform.position.x);
        Assert.False(level.Get<__AimingScript>(level.AimingTarget).CameraHult);
        Drag();
        Assert.True(Sheet.enabled);
    }

    [Fact]
    public void CameraHoldsLongerWithNoBulletsLeft()
    {
        level.Play();
        Bullets.NumOfBullets = 1;
        Fire();
        StepUntilLanded();
        float impactX = level.MainCamera.transform.position.x;
        // With no bullets left the hold lasts past 2.2 s but ends by 2.4 s.
        Wait(2.2f);
        Assert.Equal(impactX, level.MainCamera.transform.position.x);
        Wait(0.2f);
        Assert.Equal(level.CamLeftLimit.transform.position.x, level.MainCamera.transform.position.x);
    }

    [Fact]
    public void CameraStaysWhenTheShellIsExactlyOnALimit()
    {
        level.Step();
        level.MainCamera.transform.position = new Vector3(3, 0);
        // A shell exactly on the left limit leaves the camera at x 3, so the limit itself does not
        // count as inside the range.
        level.Shell.transform.position = level.CamLeftLimit.transform.position;
        level.Step();
        Assert.Equal(3, level.MainCamera.transform.position.x);
    }

    [Fact]
    public void ButtonFiresACloneAlongTheCannonsHeadingAndTheFollowCameraTracksIt()
    {
        var prefab = new GameObject("Shell", "Bullet", true);
        prefab.AddComponent<Rigidbody2D>();
        var controls = new GameObject("Tank").AddComponent<_TankControlsNet>();
        controls.Bullets = prefab;
        controls.Cannon = level.Cannon;
        var follow = new GameObject("FollowCamera").AddComponent<ProjectileFollow>();
        follow.farLeft = level.CamLeftLimit.transform;
        follow.farRight = level.CamRightLimit.transform;
        level.Step();

        controls.ShootBullets();
        // The clone appears one unit above the cannon with its rotation, and after one step its
        // horizontal speed is the heading's x times one frame time.
        Assert.Equal(level.Cannon.transform.position + new Vector3(0, 1), controls.Clone.transform.position);
        Assert.Equal(level.Cannon.transform.rotation, controls.Clone.transform.rotation);
        level.Step();
        Vector3 heading = level.Cannon.transform.rotation * Vector3.right;
        Assert.Equal(heading.x * Level.FrameTime, controls.Clone.GetComponent<Rigidbody2D>().velocity.x, 5);

        controls.Clone.transform.position = new Vector3(12, 0);
        level.Step();
        Assert.Equal(12, follow.transform.position.x);
    }

    [Fact]
    public void WoodBreaksOnceAndLaterWoodLeavesACollider()
    {
        level.Play();
        var shell = level.Get<Collider2D>(level.Shell);
        // Two hits on the same wood make one destruction animation and no collider, and the wood
        // loses its tag; a hit on the next wood then leaves one collider.
        level.Woods[0].SendMessage("OnTriggerEnter2D", shell);
        level.Woods[0].SendMessage("OnTriggerEnter2D", shell);
        level.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("WoodDestAnim"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("WoodCollider"));
        Assert.DoesNotContain(level.Woods[0], GameObject.FindGameObjectsWithTag("Wood"));

        level.Woods[1].SendMessage("OnTriggerEnter2D", shell);
        Assert.Single(GameObject.FindGameObjectsWithTag("WoodCollider"));
    }

    [Fact]
    public void ConcreteCracksThenExplodesOnlyForShells()
    {
        level.Step();
        var concrete = level.Get<ReInfConc>(level.Concrete);
        // A ground collision changes nothing, the first shell hit swaps in the cracked sprite with
        // no explosion, and the second shell hit explodes and removes the concrete.
        level.Concrete.SendMessage("OnCollisionEnter2D", new Collision2D(level.Ground));
        Assert.Null(level.Get<SpriteRenderer>(level.Concrete).sprite);

        level.Concrete.SendMessage("OnCollisionEnter2D", new Collision2D(level.Shell));
        Assert.Same(concrete.ConcAfterImpact, level.Get<SpriteRenderer>(level.Concrete).sprite);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ReInfConcExpAnim"));

        level.Concrete.SendMessage("OnCollisionEnter2D", new Collision2D(level.Shell));
        level.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("ReInfConcExpAnim"));
        Assert.Null(GameObject.FindGameObjectWithTag("Concrete"));
    }

    [Fact]
    public void EffectsEndAfterTheirTime()
    {
        var bang = Object.Instantiate(level.Get<ReInfConc>(level.Concrete).ReInfConcExpAnim, Vector3.right, Quaternion.identity);
        Object.Instantiate(level.Get<WoodSpawner>(level.Woods[0]).WoodDestAnim, Vector3.right, Quaternion.identity);
        new GameObject("Smoke", "Smoke").AddComponent<SmokeDestroy>();
        level.Step();
        // The explosion starts at scale 1, smoke is gone by 0.4 s and the wood animation by 3.6 s,
        // while the explosion grows past 8.9 by 5.3 s and is gone by 5.4 s.
        Assert.Equal(1, bang.localScale.x);
        Wait(0.4f);
        Assert.Null(GameObject.FindGameObjectWithTag("Smoke"));
        Wait(3.2f);
        Assert.Null(GameObject.FindGameObjectWithTag("WoodDestAnim"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("ReInfConcExpAnim"));
        Wait(1.7f);
        Assert.True(bang.localScale.x > 8.9f);
        Wait(0.1f);
        Assert.Null(GameObject.FindGameObjectWithTag("ReInfConcExpAnim"));
    }
}
