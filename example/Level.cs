/*
 * Builds one level's objects in code, attaches the game's scripts, and drives them as the engine
 * and the player would. The constructor resets Host first, so each Level starts with an empty
 * scene and a zero clock. Step feeds touches to Input and runs one Host frame. After that frame,
 * Contacts tests the shell's position against block boxes and sends the messages physics would.
 * Shoot drags from NearCannon, steps until the shell rests and MoveCamera is set, and reports from
 * Broken and LandedAt, which Contacts fills.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The level as its scene would hold it, built in code, and the host's part of a shot: the
/// touches, the frames and the messages that physics would send when the shell meets the ground
/// or a block. Art is a blank placeholder.
/// </summary>
public class Level
{
    /// <summary>
    /// Each Step frame adds 0.02 s to Time.time, so 50 frames make a second and Shoot's cap of 2000
    /// frames is 40 s.
    /// </summary>
    public const float FrameTime = 0.02f;
    public readonly GameObject GameManObj, Cannon, AimingTarget, AimingSheet, RedCurser, Shell, MainCamera, CamLeftLimit, CamRightLimit, Ground, Concrete;
    public readonly GameObject[] Woods;
    public readonly Vector2 NearCannon = new Vector2(560, 120);

    public Level()
    {
        Host.Reset();
        // Place sets the centre and stores width and height in localScale, which Touches reads as
        // the box.
        Cannon = Place(new GameObject("Cannon", "Player"), -6, -6, 1, 1);
        Cannon.AddComponent<LineRenderer>();
        AimingTarget = Place(new GameObject("AimingTarget", "AimingTarget"), 0, 0, 1, 1);
        AimingTarget.AddComponent<__AimingScript>();
        Cannon.AddComponent<_CannonPoint>().Target = AimingTarget;
        AimingSheet = new GameObject("AimingSheet", "AimingSheet");
        AimingSheet.AddComponent<SpriteRenderer>();
        RedCurser = new GameObject("RedCurser", "RedCurser");
        RedCurser.AddComponent<SpriteRenderer>();

        // The shell rests on the cannon's point and starts kinematic, so Host does not move it and
        // Contacts ignores it until _Bullet_Controls clears the flag.
        Shell = Place(new GameObject("Shell", "Bullet"), -6, -6, 0.5f, 0.5f);
        Shell.AddComponent<Rigidbody2D>().isKinematic = true;
        Shell.AddComponent<Collider2D>();
        Shell.AddComponent<_Bullet_Controls>();

        CamLeftLimit = Place(new GameObject("CamLeftLimit", "CamLeftLimit"), 0, 0, 1, 1);
        CamRightLimit = Place(new GameObject("CamRightLimit", "CamRightLimit"), 40, 0, 1, 1);
        MainCamera = new GameObject("MainCamera", "MainCamera");
        MainCamera.AddComponent<Camera>();
        MainCamera.AddComponent<__CameraTargetScript>();
        MainCamera.AddComponent<__FixWidth>().CameraBounds = CamLeftLimit;

        // Spans x -60 to 140 and y -9 to -7, so a shell that falls to y -7 anywhere in that range
        // meets it.
        Ground = Place(new GameObject("Ground", "Ground"), 40, -8, 200, 2);
        // A prefab template is kept out of Host.live, so it gets no frames and no tag search finds
        // it.
        var woodDestAnim = new GameObject("WoodDestAnim", "WoodDestAnim", true);
        woodDestAnim.AddComponent<__DestroyAfterTime>();
        var woodCollider = new GameObject("WoodCollider", "WoodCollider", true);
        woodCollider.AddComponent<__DestroyAfterTime>();
        // Two 1 by 3 boxes centred at y -5.5 span y -7 to -4, so their bottoms sit on the ground's
        // top.
        Woods = new[] { 20f, 24f }.Select(x =>
        {
            var wood = Place(new GameObject("Wood", "Wood"), x, -5.5f, 1, 3);
            var spawner = wood.AddComponent<WoodSpawner>();
            spawner.WoodDestAnim = woodDestAnim.transform;
            spawner.WoodCollider = woodCollider.transform;
            return wood;
        }).ToArray();

        var concExpAnim = new GameObject("ReInfConcExpAnim", "ReInfConcExpAnim", true);
        concExpAnim.AddComponent<__BangExplosion>();
        Concrete = Place(new GameObject("Concrete", "Concrete"), 15, -6, 2, 2);
        Concrete.AddComponent<SpriteRenderer>();
        var conc = Concrete.AddComponent<ReInfConc>();
        conc.ReInfConcExpAnim = concExpAnim.transform;
        conc.ConcAfterImpact = new Sprite();

        // Last, so that the scripts it calls at its start have started.
        GameManObj = new GameObject("GameManObj", "GameManObj");
        Wire(GameManObj.AddComponent<__ManMenu>());
        Wire(GameManObj.AddComponent<__CountDownScript>());
        GameManObj.AddComponent<__ManBullets>();
        GameManObj.AddComponent<_ManagerScript>();
        GameManObj.AddComponent<__Fade>().fadeOutTexture = new Texture2D(1, 1);
        GameManObj.AddComponent<__Analytics>();
        GameManObj.AddComponent<__Rating>();
        GameManObj.AddComponent<__Notifications>();
    }

    /// <summary>Every canvas, panel, text, toggle and button the script holds, each a plain object.</summary>
    static void Wire(MonoBehaviour script)
    {
        // Only public fields declared by the script's own class are filled; inherited ones such as
        // enabled, and private fields, are left alone.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            var part = new GameObject(field.Name);
            // A GameObject field gets the new object, and a component field gets a new component
            // of that exact type on it; other fields keep their value.
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, part);
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(part, null));
        }
    }

    static GameObject Place(GameObject thing, float x, float y, float width, float height)
    {
        thing.transform.position = new Vector3(x, y);
        thing.transform.localScale = new Vector3(width, height, 1);
        return thing;
    }

    public T Get<T>(GameObject thing) where T : class => thing.GetComponent<T>();

    /// <summary>The start: a frame runs every Start, then the start screen's Play button.</summary>
    public void Play()
    {
        Step();
        Get<__ManMenu>(GameManObj).ShowCanGameplay();
        Get<__AimingScript>(AimingTarget).ShowAimingSheetShowable();
    }

    public void Step(int frames = 1, params Touch[] touches)
    {
        for (int i = 0; i < frames && !Application.isQuitting; i++)
        {
            // Host.Frame clears Input at its end, so the same touches are set again for each of
            // the frames.
            Input.SetTouches(touches);
            Host.Frame(FrameTime);
            Contacts();
        }
    }

    public void Touch(Vector2 point, TouchPhase phase) => Step(1, new Touch { position = point, phase = phase });

    /// <summary>
    /// Filled by Contacts and cleared by each Shoot; LandedAt keeps the last landing x, even
    /// through a shot that never lands.
    /// </summary>
    readonly List<string> Broken = new List<string>();
    float LandedAt;

    /// <summary>As physics would: wood is a trigger, concrete and the ground stop the shell.</summary>
    void Contacts()
    {
        if (Get<Rigidbody2D>(Shell).isKinematic)
            return;
        // Wood is tested first and does not stop the shell; every overlapping wood that is still
        // tagged and active gets the trigger.
        foreach (GameObject wood in GameObject.FindGameObjectsWithTag("Wood").Where(Touches))
        {
            wood.SendMessage("OnTriggerEnter2D", Get<Collider2D>(Shell));
            Broken.Add("wood broken");
        }
        // Concrete is tried before Ground, so a shell at y -7 over the concrete hits the concrete,
        // not the ground.
        GameObject block = new[] { Concrete, Ground }.FirstOrDefault(b => GameObject.FindGameObjectWithTag(b.tag) != null && Touches(b));
        if (block == null)
            return;
        if (block == Concrete)
        {
            // WasHitBefore is read before the message, so the label shows the state before this
            // hit: cracked on the first hit, exploded once it is set.
            Broken.Add(Get<ReInfConc>(Concrete).WasHitBefore ? "concrete exploded" : "concrete cracked");
            Concrete.SendMessage("OnCollisionEnter2D", new Collision2D(Shell));
        }
        // Taken before the message, because the shell's landing handler puts it back at its rest
        // point.
        LandedAt = Shell.transform.position.x;
        Shell.SendMessage("OnCollisionEnter2D", new Collision2D(block));
    }

    bool Touches(GameObject block)
    {
        // Edges count: a shell at x 20.5 meets the wood at 20 of width 1, as 0.5 <= 0.5. Rotation
        // is ignored.
        Vector3 at = Shell.transform.position, centre = block.transform.position, size = block.transform.localScale;
        return System.Math.Abs(at.x - centre.x) <= size.x / 2 && System.Math.Abs(at.y - centre.y) <= size.y / 2;
    }

    /// <summary>
    /// A finger down near the cannon, moved and lifted at the point; then frames until the shell
    /// has landed and the camera is back. Returns what came of it.
    /// </summary>
    public string Shoot(Vector2 point)
    {
        Broken.Clear();
        int before = Get<__ManBullets>(GameManObj).NumOfBullets;
        Touch(NearCannon, TouchPhase.Began);
        Touch(point, TouchPhase.Moved);
        Touch(point, TouchPhase.Ended);
        if (Get<__ManBullets>(GameManObj).NumOfBullets == before)
            return "no shot, bullets left " + before;
        for (int i = 0; i < 2000 && (!Get<Rigidbody2D>(Shell).isKinematic || !Get<__CameraTargetScript>(MainCamera).MoveCamera); i++)
            Step();
        Step();
        return $"bullets left {Get<__ManBullets>(GameManObj).NumOfBullets}, landed at x {LandedAt:0.0}, hit {(Broken.Count == 0 ? "nothing" : string.Join(" and ", Broken))}, camera x {MainCamera.transform.position.x:0.0}";
    }
}
