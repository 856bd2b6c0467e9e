// The engine's scene loading: builds a scene's root object(s) and scripts, and fills missing scene references with blanks.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>The scripts on the root object(s) of the scene loaded last ("press" calls them, "show" reads them).</summary>
    public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();

    // What no typed field can reach, per scene: the root object(s) with their script(s), plus the few
    // components and children that the code looks up by name or by type.
    static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { "ChartboostIntro", () => Root("ChartboostIntro", typeof(ChartboostIntro)) },
        { "SDFIntro", SDFIntro },
        { "Disclaimer", () => Root("Disclaimer", typeof(Disclaimer)) },
        { "ChartboostOutro", () => Root("ChartboostOutro", typeof(ChartboostOutro)) },
        { "Game", Game },
    };

    // Objects of the scene being built, activated together once the references are set.
    static readonly List<GameObject> building = new List<GameObject>();

    /// <summary>
    /// Clears the scene and loads the named one as the player does; prints "scene NAME", or "scene NAME has no
    /// script here" (then nothing changes) and returns false.
    /// </summary>
    public static bool Load(string name)
    {
        Action build;
        if (!Table.TryGetValue(name, out build))
        {
            Runtime.Print("scene " + name + " has no script here");
            return false;
        }
        Runtime.ClearScene();
        Scripts.Clear();
        building.Clear();
        Runtime.Print("scene " + name);

        // Building prints nothing: the objects wait inactive, so no script runs before its references are set.
        Action<string> output = Runtime.Output;
        Runtime.Output = null;
        try
        {
            build();
            var path = new List<Component>();
            foreach (MonoBehaviour script in Scripts.ToArray())
                Fill(script, path);
        }
        finally
        {
            Runtime.Output = output;
        }

        // Placeholders first, so that the scene scripts find them awake; then the roots (Awake, OnEnable).
        GameObject[] objects = building.ToArray();
        building.Clear();
        for (int i = objects.Length - 1; i >= 0; i--)
            Activate(objects[i], output);
        return true;
    }

    // Activates a built object; the scripts' lines are printed, not the object's own "show NAME".
    static void Activate(GameObject go, Action<string> output)
    {
        string own = "show " + go.name;
        Runtime.Output = delegate (string line) { if (line != own && output != null) output(line); };
        try
        {
            go.SetActive(true);
        }
        finally
        {
            Runtime.Output = output;
        }
    }

    // ---- the per-scene table ----

    static GameObject Root(string name, params Type[] scripts)
    {
        GameObject root = New(name, null, true);
        foreach (Type type in scripts)
            Scripts.Add((MonoBehaviour)root.AddComponent(type));
        return root;
    }

    // A new object, inactive until the scene is built; blank ones make what the code looks for.
    static GameObject New(string name, Transform parent, bool blank)
    {
        var go = new GameObject(name);
        go.blank = blank;
        if (parent != null)
            go.transform.parent = parent;
        else
        {
            go.SetActive(false);
            building.Add(go);
        }
        return go;
    }

    // A part of a Flash clip, a child of "Parts" found by name by the animator.
    static GameObject Part(Transform parts, string name, params Type[] components)
    {
        GameObject part = New(name, parts, false);
        foreach (Type type in components)
            part.AddComponent(type);
        return part;
    }

    static bool Serialized(FieldInfo field)
    {
        return !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false);
    }

    // The parts named in a Flash clip: children of "Parts", found by name by the clip's animator.
    static Transform Parts(GameObject clip, params string[] names)
    {
        Transform parts = New("Parts", clip.transform, false).transform;
        foreach (string name in names)
            Part(parts, name, typeof(DTFlashAnimationPart2), typeof(PackedSprite));
        return parts;
    }

    // Studio logo: SDFIntroMain plays "anim" on its parts; one of them, sdf_intro_12, is the eye, a clip of
    // its own (SDFIntroEye).
    static void SDFIntro()
    {
        Transform parts = Parts(Root("SDFIntroMain", typeof(SDFIntroMain)), "sdf_intro_8", "sdf_intro_1", "sdf_intro_2",
                                "sdf_intro_3", "sdf_intro_4", "sdf_intro_5", "sdf_intro_6", "sdf_intro_7", "sdf_intro_13");
        GameObject eye = Part(parts, "sdf_intro_12", typeof(DTFlashAnimationPart2), typeof(SDFIntroEye));
        // No code plays the eye's clip: the scene has it as the eye's default animation.
        ((SDFIntroEye)eye.GetComponent(typeof(SDFIntroEye))).m_szDefaultAnim = "anim";
        Parts(eye, "sdf_intro_11", "sdf_intro_10", "sdf_intro_9");
    }

    // The game: ZGGame, its two projectiles (the physics reports their hits to the collider scripts) and
    // the zombie prefabs (male, female), whose parts are found by name under "Parts".
    static void Game()
    {
        Root("ZGGame", typeof(ZGGame));
        var game = (ZGGame)Scripts[0];
        game.m_Bullet = Projectile("m_Bullet", typeof(ZGBulletCollider));
        game.m_GrenadeProjectile = Projectile("m_GrenadeProjectile", typeof(ZGGrenadeCollider));
        game.m_ZombiePrefabs = new[] { Zombie(), Zombie() };
        game.m_SheetHighscores = New("m_SheetHighscores", null, true);
        game.m_HighscoresModeList = ModeList(game.m_SheetHighscores.transform);
        game.m_SheetResults = New("m_SheetResults", null, true);
        New("Name", game.m_SheetResults.transform, true).AddComponent(typeof(UITextField));
        game.m_MusicSoundSource = (AudioSource)New("m_MusicSoundSource", null, true).AddComponent(typeof(AudioSource));
        game.m_MusicSoundSource.clip = (AudioClip)Make(typeof(AudioClip), "m_Music", new List<Component>());
        game.m_MusicSoundSource.loop = true;
        // The crosshair is hidden in the scene until aiming shows it.
        game.m_Crosshair = new GameObject("m_Crosshair") { blank = true };
        game.m_Crosshair.SetActive(false);
        // The steering indicator turns with its parent.
        game.m_InfluenceIndicator = New("m_InfluenceIndicator", New("InfluenceIndicatorPivot", null, true).transform, true).transform;

        // The grenade's hands and the explosion are clips whose animators the fields do not name.
        var grenade = (ZGGrenade)New("m_Grenade", null, true).AddComponent(typeof(ZGGrenade));
        GameObject hands = New("m_Anim", grenade.transform, true);
        grenade.m_Anim = (DTFlashAnimator2)hands.AddComponent(typeof(ZGFlashAnimatorGrenadeHands));
        Parts(hands, "grenadehand2", "grenadehand1");
        game.m_Grenade = grenade;
        Fill(grenade, new List<Component>());
        // The bow and the grenade charge (their fire time is set in the scene); the bow's own source pulls.
        var bow = (ZGBow)New("m_Bow", null, true).AddComponent(typeof(ZGBow));
        bow.m_fFireTime = grenade.m_fFireTime = 1;
        game.m_Bow = bow;
        Fill(bow, new List<Component>());
        ((AudioSource)bow.GetComponent(typeof(AudioSource))).clip = bow.m_BowPullSound;
        GameObject explosion = New("m_Explosion", null, true);
        game.m_Explosion = (ZGFlashAnimatorExplosion)explosion.AddComponent(typeof(ZGFlashAnimatorExplosion));
        // The blast plays once: the explosion ignores its anim-ended event, so the scene sets it not to loop.
        game.m_Explosion.m_bLoopAnim = false;
        Parts(explosion, "grenade7", "grenade6", "grenade5", "grenade4", "grenade3", "grenade2", "grenade9", "grenade10");
    }

    // The highscore mode list: one item per challenge mode (ZGGame.Mode_HeadShots..Mode_Grenade), local
    // scores first, then online; each item carries the HighscoresMode that OnHighscoresModeSelected reads.
    static UIScrollList ModeList(Transform sheet)
    {
        var list = (UIScrollList)New("ModeList", sheet, true).AddComponent(typeof(UIScrollList));
        string[] modes = { "Headshots", "LimitedAmmo", "Influence", "BodyParts", "Hardcore", "Grenade" };
        foreach (bool local in new[] { true, false })
        {
            for (int i = 0; i < modes.Length; i++)
            {
                GameObject item = New(modes[i] + (local ? "Local" : "Online"), list.transform, true);
                var mode = (HighscoresMode)item.AddComponent(typeof(HighscoresMode));
                mode.m_iMode = ZGGame.Mode_HeadShots + i;
                mode.m_bLocal = local;
                list.AddItem((UIListItemContainer)item.AddComponent(typeof(UIListItemContainer)));
            }
        }
        return list;
    }

    static GameObject Projectile(string name, Type collider)
    {
        GameObject projectile = New(name, null, true);
        projectile.AddComponent(collider);
        projectile.AddComponent(typeof(Rigidbody));
        projectile.AddComponent(typeof(DontGoThroughThings));
        return projectile;
    }

    // A prefab: never in the scene itself (inactive); ZGGame makes active copies.
    static Transform Zombie()
    {
        var zombie = new GameObject("Zombie");
        zombie.SetActive(false);
        zombie.AddComponent(typeof(ZGFlashAnimatorZombie));
        Transform parts = New("Parts", zombie.transform, false).transform;
        Type part = typeof(DTFlashAnimationPart), sprite = typeof(PackedSprite);
        Part(parts, "zombie_head_angle1", part, sprite, typeof(ZGMovieClipHead));
        Part(parts, "zombie_jaw_angle1", part, sprite, typeof(ZGMovieClipJaw));
        Part(parts, "zombie_uppertorso", part, sprite, typeof(ZGMovieClipTorso));
        Part(parts, "zombie_lowertorso", part, sprite);
        Part(parts, "zombie_hip", part, sprite);
        Part(parts, "zombie_leftupper_arm1", part, sprite, typeof(ZGMovieClipLeftArm));
        Part(parts, "zombie_leftlower_arm1", part, sprite, typeof(ZGMovieClipLeftForearm));
        Part(parts, "zombie_left_hand1", part, sprite, typeof(ZGMovieClipLeftHand));
        Part(parts, "zombie_rightupper_arm1", part, sprite, typeof(ZGMovieClipRightArm));
        Part(parts, "zombie_rightlower_arm1", part, sprite, typeof(ZGMovieClipRightForearm));
        Part(parts, "zombie_right_hand1", part, sprite, typeof(ZGMovieClipRightHand));
        Part(parts, "zombie_leftupper_leg", part, sprite, typeof(ZGMovieClipLeftThigh));
        Part(parts, "zombie_leftlower_leg", part, sprite, typeof(ZGMovieClipLeftLeg));
        Part(parts, "zombie_left_foot", part, sprite, typeof(ZGMovieClipLeftFoot));
        Part(parts, "zombie_rightupper_leg", part, sprite, typeof(ZGMovieClipRightThigh));
        Part(parts, "zombie_rightlower_leg", part, sprite, typeof(ZGMovieClipRightLeg));
        Part(parts, "zombie_right_foot", part, sprite, typeof(ZGMovieClipRightFoot));
        // Each part's sprite has the "States" frames (0 whole, 1 blown). The head, jaw, torso, hip and hands
        // carry their own colliders; the limbs' colliders sit one level below ("collider").
        foreach (Transform each in parts)
        {
            ((PackedSprite)each.GetComponent(sprite)).animations = new[] { new UVAnimation("States", 2) };
            bool own = System.Array.Exists(new[] { "head", "jaw", "torso", "hip", "hand" }, each.name.Contains);
            (own ? each.gameObject : Part(each, "collider")).AddComponent(typeof(Collider));
        }
        // The decals that a hit on a part shows: a rifle (or grenade) one and a bow one, hidden until then.
        Decals(parts, "zombie_head_angle1", typeof(ZGMovieClipDecalsHead));
        Decals(parts, "zombie_uppertorso", typeof(ZGMovieClipDecalsTorso));
        Decals(parts, "zombie_lowertorso", typeof(ZGMovieClipDecalsLowerTorso));
        Decals(parts, "zombie_leftupper_arm1", typeof(ZGMovieClipDecalsLeftArm));
        Decals(parts, "zombie_leftlower_arm1", typeof(ZGMovieClipDecalsLeftForearm));
        Decals(parts, "zombie_rightupper_arm1", typeof(ZGMovieClipDecalsRightArm));
        Decals(parts, "zombie_rightlower_arm1", typeof(ZGMovieClipDecalsRightForearm));
        Decals(parts, "zombie_leftlower_leg", typeof(ZGMovieClipDecalsLeftLeg));
        Decals(parts, "zombie_rightlower_leg", typeof(ZGMovieClipDecalsRightLeg));
        return zombie.transform;
    }

    static void Decals(Transform parts, string name, Type script)
    {
        GameObject decals = Part(parts.Find(name), "decals", script);
        Part(decals.transform, "rifle1").SetActive(false);
        Part(decals.transform, "zarrow1").SetActive(false);
    }

    // ---- blank placeholders for the scene references ----

    // Sets every public scene reference of the component that is still unset; project components made for
    // that are filled in turn. A reference to a type already on the path reuses that component (no cycles).
    static void Fill(Component component, List<Component> path)
    {
        path.Add(component);
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!Serialized(field))
                continue;
            Type type = field.FieldType;
            if (type.IsArray && IsReference(type.GetElementType()))
            {
                var array = (System.Array)field.GetValue(component);
                if (array != null && array.Length > 0)
                    continue;
                object element = Make(type.GetElementType(), field.Name, path);
                if (element == null)
                    continue;
                array = System.Array.CreateInstance(type.GetElementType(), 1);
                array.SetValue(element, 0);
                field.SetValue(component, array);
            }
            else if (IsReference(type) && (Object)field.GetValue(component) == null)
            {
                object value = Make(type, field.Name, path);
                if (value != null)
                    field.SetValue(component, value);
            }
        }
        path.RemoveAt(path.Count - 1);
    }

    static bool IsReference(Type type)
    {
        return typeof(Object).IsAssignableFrom(type);
    }

    static object Make(Type type, string name, List<Component> path)
    {
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.blank = true;
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            foreach (Component onPath in path)
                if (type.IsInstanceOfType(onPath))
                    return onPath;
            if (type.IsAbstract)
                return null;
            GameObject host = New(name, null, true);
            if (type == typeof(Transform))
                return host.transform;
            Component made = host.AddComponent(type);
            // A sound source of the scene holds its clip.
            if (made is AudioSource)
                ((AudioSource)made).clip = (AudioClip)Make(typeof(AudioClip), name, path);
            if (type.Assembly == typeof(ZGGame).Assembly)
                Fill(made, path);
            return made;
        }
        if (type.IsAbstract)
            return null;
        Object asset = typeof(ScriptableObject).IsAssignableFrom(type)
            ? ScriptableObject.CreateInstance(type)
            : (Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }
}
