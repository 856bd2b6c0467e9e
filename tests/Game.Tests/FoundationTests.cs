/*
 * Each test starts from the state TestWorld.Reset leaves and builds its objects in code. It
 * advances the game with TestWorld.Run, then checks fields, transforms or logged output. The
 * animation tests share a Root/Parts/part layout built by MakeAnimated. A Listener appends
 * "name:event" to a list the test owns. Expected positions, angles and scales are traced by hand
 * from the keys each test supplies.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// The shared scripts that every scene stands on: events, the two Flash animators, saved arrays,
// the random and sequential pickers, resource counts, damage and the small per-frame scripts.
public class FoundationTests
{
    public FoundationTests()
    {
        TestWorld.Reset();
    }

    /// <summary>
    /// m_Heard is set by the test rather than created here, so several listeners can log into one
    /// list and their interleaving shows the dispatch order.
    /// </summary>
    class Listener : DTMonoBehaviour
    {
        public List<string> m_Heard;
        public string m_szName;

        public override void OnEvent(DTEvent @event)
        {
            m_Heard.Add(m_szName + ":" + @event.GetName());
        }
    }

    [Fact]
    public void EventTableCallsListenersInOrderTwiceWhenAddedTwiceAndRemovesEveryEntry()
    {
        var heard = new List<string>();
        var go = new GameObject("sender");
        var sender = go.AddComponent<DTMonoBehaviour>();
        var a = go.AddComponent<Listener>();
        var b = go.AddComponent<Listener>();
        a.m_Heard = b.m_Heard = heard;
        a.m_szName = "a";
        b.m_szName = "b";
        // b is added twice, around a, so the expected order b, a, b proves that a listener added
        // again gets a second entry and that calls follow insertion order.
        sender.AddEventListener("Ping", b);
        sender.AddEventListener("Ping", a);
        sender.AddEventListener("Ping", b);
        sender.DispatchEvent("Ping");
        Assert.Equal(new[] { "b:Ping", "a:Ping", "b:Ping" }, heard);

        heard.Clear();
        // One RemoveEventListener call for b must drop both of its entries. Dispatching "Nobody",
        // which has no listeners, must add nothing.
        sender.RemoveEventListener("Ping", b);
        sender.DispatchEvent("Ping");
        sender.DispatchEvent("Nobody");
        Assert.Equal(new[] { "a:Ping" }, heard);
    }

    static GameObject MakeAnimated(string name, params string[] partNames)
    {
        return MakeAnimated<DTFlashAnimationPart2>(name, partNames);
    }

    /// <summary>
    /// The animators look their parts up under a child named "Parts". TPart lets the older
    /// DTFlashAnimator test use its own part component type.
    /// </summary>
    static GameObject MakeAnimated<TPart>(string name, params string[] partNames) where TPart : Component
    {
        var root = new GameObject(name);
        var parts = new GameObject("Parts");
        parts.transform.parent = root.transform;
        foreach (string partName in partNames)
        {
            var part = new GameObject(partName);
            part.transform.parent = parts.transform;
            part.AddComponent<TPart>();
        }
        return root;
    }

    [Fact]
    public void FlashAnimator2PlaysTheEyeClipBetweenKeysEndsAndLoops()
    {
        var root = MakeAnimated("eye", "sdf_intro_11", "sdf_intro_10", "sdf_intro_9");
        var eye = root.AddComponent<SDFIntroEye>();
        var ended = root.AddComponent<Listener>();
        ended.m_Heard = new List<string>();
        ended.m_szName = "eye";
        eye.AddEventListener(DTFlashAnimator2.Event_AnimEnded, ended);
        eye.PlayAnim("anim");

        // Frame 12 lies halfway between the keys at 0 (y -9.85) and 24 (y 16.15).
        TestWorld.Run(12f / 30f - 0.001f, 1);
        Transform pupil = root.transform.Find("Parts/sdf_intro_11");
        Assert.Equal(1.75f / 1000f, pupil.localPosition.x, 5);
        Assert.Equal(3.15f / 1000f, pupil.localPosition.y, 5);
        // Before frame 77 the second track shows sdf_intro_10, so sdf_intro_9 is hidden.
        Assert.True(root.transform.Find("Parts/sdf_intro_10").gameObject.activeSelf);
        Assert.False(root.transform.Find("Parts/sdf_intro_9").gameObject.activeSelf);
        Assert.Empty(ended.m_Heard);

        // 87 further frames of 1/30 s carry the clip past its end. Exactly one ended event shows
        // that it finished once before starting over.
        TestWorld.Run(1f / 30f, 87);
        Assert.Equal(new[] { "eye:Event_AnimEnded" }, ended.m_Heard);
        // Looping starts over: the pupil is back near its first key and the swap is undone.
        Assert.True(root.transform.Find("Parts/sdf_intro_10").gameObject.activeSelf);
        Assert.False(root.transform.Find("Parts/sdf_intro_9").gameObject.activeSelf);
        Assert.True(pupil.localPosition.y < 0);

        // A clip that doesn't loop ends once; a key of time and events alone carries its six events.
        ended.m_Heard.Clear();
        // Looping is turned off before PlayAnim. Ten frames of 1/30 s cover the whole 3-frame
        // clip, so a non-looping clip must report its end exactly once.
        eye.m_bLoopAnim = false;
        eye.AddEventListener(DTFlashAnimator2.Event_AnimEvent, ended);
        // The Array holds the clip length followed by one string per track; the first string's
        // part is one that MakeAnimated created.
        eye.AddAnimation("blink", new Array(3, "0,sdf_intro_11,0,0,0,0,0,1,1,100,100,1", "1,a,b,c,d,e,f"));
        eye.PlayAnim("blink");
        TestWorld.Run(1f / 30f, 10);
        Assert.Equal(6, ended.m_Heard.FindAll(heard => heard == "eye:Event_AnimEvent").Count);
        Assert.Single(ended.m_Heard, heard => heard == "eye:Event_AnimEnded");
        // Animator failures are printed to TestWorld.Output with an "error" prefix, so this
        // catches a problem that would not throw.
        Assert.DoesNotContain(TestWorld.Output, line => line.StartsWith("error"));
    }

    [Fact]
    public void FlashAnimatorRenamesOldZombieNamesAndHidesUnusedParts()
    {
        var root = MakeAnimated<DTFlashAnimationPart>("zombie", "zombie_head", "zombie_jaw", "spare");
        var animator = root.AddComponent<DTFlashAnimator>();
        // Clip "nod" is 10 frames long. The head track uses the old name zzz_head and the jaw
        // track uses z_jaw; the asserts below find them under their current names, zombie_head and
        // zombie_jaw.
        animator.AddAnimation("nod", new Array(10, "0,zzz_head,0,0,0,1,1,100|10,zzz_head,100,200,90,2,2,100", "0,z_jaw,50,0,0,1,1,100"));
        animator.PlayAnim("nod");
        // Just under frame 5 is halfway between the head keys at 0 and 10. So x 0→100 gives
        // 50/1000, y 0→200 gives 0.1, the angle 0→90 gives 45 and the scale 1→2 gives 1.5.
        TestWorld.Run(5f / 30f - 0.001f, 1);

        Transform head = root.transform.Find("Parts/zombie_head");
        Assert.Equal(0.05f, head.localPosition.x, 5);
        Assert.Equal(0.1f, head.localPosition.y, 5);
        Assert.Equal(45f, head.localRotation.eulerAngles.z, 3);
        Assert.Equal(1.5f, head.localScale.x, 5);
        Assert.True(root.transform.Find("Parts/zombie_jaw").gameObject.activeSelf);
        // No track names "spare", so the animator hides it even though it sits under Parts like
        // the others.
        Assert.False(root.transform.Find("Parts/spare").gameObject.activeSelf);
        Assert.Equal("nod", animator.GetCurrentAnim());

        // A clip that doesn't loop ends once; a key of time and events alone carries its five events.
        var ended = root.AddComponent<Listener>();
        ended.m_Heard = new List<string>();
        ended.m_szName = "zombie";
        animator.AddEventListener(DTFlashAnimator.Event_AnimEnded, ended);
        animator.AddEventListener(DTFlashAnimator.Event_AnimEvent, ended);
        animator.m_bLoopAnim = false;
        animator.AddAnimation("groan", new Array(3, "0,zombie_head,0,0,0,1,1,100", "1,a,b,c,d,e"));
        animator.PlayAnim("groan");
        TestWorld.Run(1f / 30f, 10);
        Assert.Equal(5, ended.m_Heard.FindAll(heard => heard == "zombie:Event_AnimEvent").Count);
        Assert.Single(ended.m_Heard, heard => heard == "zombie:Event_AnimEnded");
    }

    [Fact]
    public void APersistentGameObjectLoadedAgainIsNotKeptTwice()
    {
        // Both components sit on objects named "game"; after one frame only the first one created
        // is the instance.
        var first = new GameObject("game").AddComponent<BasicGame>();
        var second = new GameObject("game").AddComponent<BasicGame>();
        TestWorld.Run(0.1f, 1);
        Assert.Same(first, BasicGame.GetInstance());
        // Assert.False on the component and on its GameObject relies on a destroyed engine object
        // converting to false.
        Assert.False(second);
        Assert.False(second.gameObject);
    }

    [Fact]
    public void PlayerPrefsXStoresArraysAndVectorsAndAnEmptyArrayDeletesTheKey()
    {
        PlayerPrefsX.SetIntArray("ints", new[] { 3, 0, 12 });
        PlayerPrefsX.SetFloatArray("floats", new[] { 1.5f, -2f });
        PlayerPrefsX.SetStringArray("strings", new[] { "a", "b c" });
        PlayerPrefsX.SetBooleans("bools", new Array(true, false, true));
        PlayerPrefsX.SetVector3("vector", new Vector3(1, 2.5f, -3));
        // Int arrays are saved as one "|"-joined string under the key, which is what this checks
        // directly.
        Assert.Equal("3|0|12", PlayerPrefs.GetString("ints"));
        Assert.Equal(new[] { 3, 0, 12 }, PlayerPrefsX.GetIntArray("ints"));
        Assert.Equal(new[] { 1.5f, -2f }, PlayerPrefsX.GetFloatArray("floats"));
        Assert.Equal(new[] { "a", "b c" }, PlayerPrefsX.GetStringArray("strings"));
        Array bools = PlayerPrefsX.GetBooleans("bools");
        Assert.Equal(new object[] { true, false, true }, new object[] { bools[0], bools[1], bools[2] });
        Assert.Equal(new Vector3(1, 2.5f, -3), PlayerPrefsX.GetVector3("vector"));

        // Saving an empty array removes the key instead of storing an empty string. A read of a
        // missing key gives an empty array, or the given default value repeated the given count
        // times.
        PlayerPrefsX.SetIntArray("ints", new int[0]);
        Assert.False(PlayerPrefs.HasKey("ints"));
        Assert.Empty(PlayerPrefsX.GetIntArray("ints"));
        Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("ints", 7, 2));
    }

    [Fact]
    public void RandomHatGivesEachValueOncePerRoundAndRefills()
    {
        var hat = (RandomHat)ScriptableObject.CreateInstance(typeof(RandomHat));
        for (int i = 0; i < 4; i++)
        {
            hat.AddValue(i);
        }
        // Three rounds of four draws each: draws come out in random order, so each round is sorted
        // and must be exactly 0 to 3. After the fourth draw the hat reports empty, and the next
        // round's first draw refills it.
        for (int round = 0; round < 3; round++)
        {
            var drawn = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                drawn.Add((int)hat.GetRandomValue());
            }
            drawn.Sort();
            Assert.Equal(new[] { 0, 1, 2, 3 }, drawn);
            Assert.True(hat.IsEmpty());
        }
        // The hat is empty after the last round, so with refilling off a draw gives null instead
        // of starting over.
        hat.m_bAutoRefills = false;
        Assert.Null(hat.GetRandomValue());
    }

    [Fact]
    public void SequentialArrayWrapsToTheFirstValue()
    {
        var values = (SequentialArray)ScriptableObject.CreateInstance(typeof(SequentialArray));
        values.AddValue("a");
        values.AddValue("b");
        // Two values read four times give a, b, a, b, which shows the wrap back to the first
        // value.
        Assert.Equal(new object[] { "a", "b", "a", "b" }, new[] { values.GetValue(), values.GetValue(), values.GetValue(), values.GetValue() });
    }

    [Fact]
    public void ResourceHashCountsEachResourceSeparately()
    {
        var material = new Material();
        var texture = new Texture();
        // The same material added twice and removed once leaves a count of 1.
        ResourceHash.AddMaterial(material);
        ResourceHash.AddMaterial(material);
        ResourceHash.AddTexture(texture);
        ResourceHash.RemoveMaterial(material);
        // Removing a texture instance that was never added must leave the added texture's count
        // untouched.
        ResourceHash.RemoveTexture(new Texture());
        Assert.Equal(1, ResourceHash.GetMaterialCount(material));
        Assert.Equal(1, ResourceHash.GetTextureCount(texture));
        // A different Material instance that was never added counts 0.
        Assert.Equal(0, ResourceHash.GetMaterialCount(new Material()));
    }

    [Fact]
    public void DamageClampsAtZeroReportsTheKillOnceAndRoundTrips()
    {
        var damage = new ZGDamageInfo();
        // Damage reports true only on the hit that kills: 100 − 70 = 30 survives. 30 − 50 clamps
        // to 0 and reports the kill. Further damage at 0 reports false.
        Assert.False(damage.Damage(70));
        Assert.True(damage.Damage(50));
        Assert.Equal(0, damage.m_iHealth);
        Assert.False(damage.Damage(10));

        damage.m_bRippedOff = true;
        damage.m_iRifleShots = 3;
        var copy = new ZGDamageInfo();
        // The save object must carry health, the ripped-off flag and rifle shots. Reset then
        // restores 100 health and clears the flag.
        copy.LoadSaveObject(damage.GetSaveObject());
        Assert.Equal(0, copy.m_iHealth);
        Assert.True(copy.m_bRippedOff);
        Assert.Equal(3, copy.m_iRifleShots);
        copy.Reset();
        Assert.Equal(100, copy.m_iHealth);
        Assert.False(copy.m_bRippedOff);
    }

    [Fact]
    public void MathsHelpers()
    {
        // These numbers fit a step of rate × time = 2 × 0.1 = 0.2 toward the target. From 0.9 the
        // step would overshoot to 1.1, so it stops at 1. Toward -1 the step is -0.2.
        Assert.Equal(0.2f, Maths.InterpolateNumber(0, 1, 2, 0.1f), 5);
        Assert.Equal(1f, Maths.InterpolateNumber(0.9f, 1, 2, 0.1f), 5);
        Assert.Equal(-0.2f, Maths.InterpolateNumber(0, -1, 2, 0.1f), 5);
        // These fit a move of (target − current) × time × rate: 10 × 0.1 × 5 = 5. With time 1 it
        // would be 50, so it is capped at the target, 10. With time 0 the value stays at 3.
        Assert.Equal(5f, Maths.DeltaInterpolateTo(0, 10, 0.1f, 5), 5);
        Assert.Equal(10f, Maths.DeltaInterpolateTo(0, 10, 1, 5), 5);
        Assert.Equal(3f, Maths.DeltaInterpolateTo(3, 10, 0, 5), 5);
        // A difference of 0.05 still counts as approximately equal.
        Assert.True(Maths.Approximately(1f, 1.05f));
        Assert.Equal(3.14f, Maths.Round(3.14159f, 0.01f), 4);
        Assert.Equal(2f, Maths.Clamp(5, 0, 2));
        // RandomInt(3) is checked over 200 draws to stay within 0 to 2; the upper bound 3 is never
        // returned.
        for (int i = 0; i < 200; i++)
        {
            Assert.InRange(Maths.RandomInt(3), 0, 2);
        }
    }

    [Fact]
    public void DotAnimatorBillboardAndSpinnerEachMoveInAFrame()
    {
        var label = new GameObject("dots").AddComponent<SpriteText>();
        var dots = label.gameObject.AddComponent<ZGDotAnimator>();
        dots.m_SpriteText = label;

        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        // The camera lies along +x from the board at the origin, which is a yaw of 90°. It is also
        // 5 units higher, so a board that tilted toward it would have a nonzero x angle.
        camera.transform.position = new Vector3(10, 5, 0);
        var board = new GameObject("board").AddComponent<Billboard>();

        var spinner = new GameObject("spinner").AddComponent<ZGSpinner>();
        spinner.m_fSpeed = 90;

        TestWorld.Run(0.5f, 1);
        Assert.Equal(". . . . ", label.Text);
        // The board turns toward the camera but stays upright.
        Assert.Equal(new Vector3(0, 90, 0), board.transform.rotation.eulerAngles);
        // A speed of 90 over a 0.5 s frame gives 45°, so the speed is in degrees per second.
        Assert.Equal(45f, spinner.transform.localRotation.eulerAngles.z, 2);

        TestWorld.Run(0.5f, 3);
        // Three more 0.5 s frames make 2 s in all, and 2 × 90 gives 180°.
        Assert.Equal(180f, spinner.transform.localRotation.eulerAngles.z, 2);
    }
}
