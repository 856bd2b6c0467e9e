// Stand-in for iTween (the tweening library): each tween is a component on its target that moves the value every frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Each launch adds an iTween component to the target, ends any running tween of the same kind on
/// that object, and reads time, delay, easetype and islocal from the argument table. The
/// component's Update waits out the delay, then takes its start and end values once in Begin. After
/// that it applies an eased fraction every frame. When the fraction reaches 1, End removes the
/// component and Update sends the oncomplete message, optionally with its parameters, to
/// oncompletetarget or to the tween's own object.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only seven of iTween's ease types exist here, and Ease treats any other value as linear.
    /// </summary>
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInOutQuart, easeInOutExpo, easeOutElastic, linear }

    // Tweens not finished or stopped yet, to find those of an object.
    static readonly List<iTween> running = new List<iTween>();
    // The tween whose oncomplete is running: a pulse that restarts itself from there is not printed again.
    static iTween completing;

    string method;   // "MoveTo", "FadeFrom", ...
    string kind;     // what the tween drives; a new tween of the same kind on an object replaces the old one
    Hashtable args;
    float time = 1, delay, elapsed;
    /// <summary>
    /// Real iTween defaults to easeOutExpo, so a tween launched without an easetype follows a
    /// different curve here.
    /// </summary>
    EaseType ease = EaseType.easeOutQuad; // when no easetype is given
    bool islocal, started;
    Vector3 from, to, lastPunch;
    float fromValue, toValue;
    AudioSource source;
    readonly List<Material> materials = new List<Material>();
    readonly List<float> fromAlphas = new List<float>(), toAlphas = new List<float>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo", "move"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "MoveFrom", "move"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "MoveBy", "move"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo", "rotate"); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "RotateFrom", "rotate"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "RotateBy", "rotate"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "RotateAdd", "rotate"); }
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "LookTo", "rotate"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo", "scale"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "ScaleFrom", "scale"); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "FadeTo", "fade"); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "FadeFrom", "fade"); }
    public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, "AudioTo", "audio"); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "PunchPosition", "punch"); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "ValueTo", "value " + args["onupdate"]); }

    // Stops every tween on the object where it stands, without its oncomplete.
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in running.ToArray())
        {
            if (tween.gameObject == target) tween.End();
        }
    }

    static void Launch(GameObject target, Hashtable args, string method, string kind)
    {
        // Unlike iTween, launches print a line through Runtime.Print.
        if (ReferenceEquals(completing, null) || completing.gameObject != target || completing.method != method) Runtime.Print("tween " + method + " " + target.name);
        running.RemoveAll(delegate (iTween t) { return t == null; });
        foreach (iTween old in running.ToArray())
        {
            if (old.gameObject == target && old.kind == kind) old.End();
        }
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.method = method;
        tween.kind = kind;
        tween.args = args;
        if (args.Contains("time")) tween.time = Number(args["time"]);
        if (args.Contains("delay")) tween.delay = Number(args["delay"]);
        if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
        if (args.Contains("islocal")) tween.islocal = Convert.ToBoolean(args["islocal"]);
        running.Add(tween);
        if (tween.delay <= 0) tween.Begin();
    }

    void Update()
    {
        if (!running.Contains(this)) return;
        float dt = Time.deltaTime;
        if (!started)
        {
            if (delay > dt) { delay -= dt; return; }
            dt -= delay;
            Begin();
        }
        elapsed += dt;
        float t = time <= 0 ? 1 : Mathf.Min(elapsed / time, 1);
        Apply(t);
        if (t < 1) return;
        End();
        if (!args.Contains("oncomplete")) return;
        GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        if (receiver == null) return;
        completing = this;
        try
        {
            if (args.Contains("oncompleteparams")) receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
            else receiver.SendMessage((string)args["oncomplete"]);
        }
        finally { completing = null; }
    }

    void End()
    {
        running.Remove(this);
        Destroy(this);
    }

    // Takes the start and end values once the delay is over; the "From" tweens jump to their start.
    void Begin()
    {
        started = true;
        switch (method)
        {
            case "MoveTo": from = Position; to = Given(from, "position"); break;
            case "MoveFrom": to = Position; from = Given(to, "position"); break;
            case "MoveBy": from = Position; to = from + Given(Vector3.zero, "amount"); break;
            case "RotateTo": from = Euler; to = Nearest(from, Given(from, "rotation")); break;
            case "RotateFrom": to = Euler; from = Nearest(to, Given(to, "rotation")); break;
            case "RotateBy": from = Euler; to = from + Given(Vector3.zero, "amount") * 360; break; // the amount counts whole turns
            case "RotateAdd": from = Euler; to = from + Given(Vector3.zero, "amount"); break;
            case "LookTo":
                Quaternion keep = transform.rotation;
                // Only a Vector3 looktarget works here; iTween also accepts a Transform, which
                // this cast would reject with an InvalidCastException.
                transform.LookAt((Vector3)args["looktarget"]);
                to = transform.rotation.eulerAngles;
                transform.rotation = keep;
                from = keep.eulerAngles;
                to = Nearest(from, to);
                break;
            case "ScaleTo": from = transform.localScale; to = Given(from, "scale"); break;
            case "ScaleFrom": to = transform.localScale; from = Given(to, "scale"); break;
            case "PunchPosition": to = Given(Vector3.zero, "amount"); break;
            case "AudioTo":
                source = (AudioSource)GetComponent(typeof(AudioSource));
                if (source != null) { fromValue = source.volume; toValue = Number(args["volume"]); }
                break;
            case "ValueTo": fromValue = Number(args["from"]); toValue = Number(args["to"]); break;
            case "FadeTo":
            case "FadeFrom":
                CollectMaterials(transform);
                float alpha = Number(args["alpha"]);
                foreach (Material m in materials)
                {
                    fromAlphas.Add(method == "FadeTo" ? m.color.a : alpha);
                    toAlphas.Add(method == "FadeTo" ? alpha : m.color.a);
                }
                break;
        }
        if (method.EndsWith("From")) Apply(0);
    }

    void Apply(float t)
    {
        float e = Ease(ease, t);
        switch (kind)
        {
            case "move": Position = from + (to - from) * e; break;
            case "rotate": Euler = from + (to - from) * e; break;
            case "scale": transform.localScale = from + (to - from) * e; break;
            case "punch":
                Vector3 punch = to * ((1 - t) * Mathf.Sin(t * 3 * Mathf.PI)); // a shake that dies out
                Position = Position + punch - lastPunch;
                lastPunch = punch;
                break;
            case "audio": if (source != null) source.volume = fromValue + (toValue - fromValue) * e; break;
            case "fade":
                for (int i = 0; i < materials.Count; i++)
                {
                    Color c = materials[i].color;
                    c.a = fromAlphas[i] + (toAlphas[i] - fromAlphas[i]) * e;
                    materials[i].color = c;
                }
                break;
            default: // value
                GameObject receiver = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
                if (receiver != null && args.Contains("onupdate")) receiver.SendMessage((string)args["onupdate"], fromValue + (toValue - fromValue) * e);
                break;
        }
    }

    Vector3 Position
    {
        get { return islocal ? transform.localPosition : transform.position; }
        set { if (islocal) transform.localPosition = value; else transform.position = value; }
    }

    Vector3 Euler
    {
        get { return islocal ? transform.localRotation.eulerAngles : transform.rotation.eulerAngles; }
        set { if (islocal) transform.localRotation = Quaternion.Euler(value); else transform.rotation = Quaternion.Euler(value); }
    }

    // The vector under `key`, else `v` with the x, y, z given one by one.
    Vector3 Given(Vector3 v, string key)
    {
        if (args.Contains(key)) return (Vector3)args[key];
        if (args.Contains("x")) v.x = Number(args["x"]);
        if (args.Contains("y")) v.y = Number(args["y"]);
        if (args.Contains("z")) v.z = Number(args["z"]);
        return v;
    }

    // The angles equal to `target` that are the shortest turn away from `from`.
    static Vector3 Nearest(Vector3 from, Vector3 target)
    {
        return new Vector3(from.x + Mathf.DeltaAngle(from.x, target.x), from.y + Mathf.DeltaAngle(from.y, target.y), from.z + Mathf.DeltaAngle(from.z, target.z));
    }

    void CollectMaterials(Transform t)
    {
        Renderer r = t.gameObject.renderer;
        if (r != null && r.material != null) materials.Add(r.material);
        foreach (Transform child in t) CollectMaterials(child);
    }

    static float Number(object value)
    {
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            case EaseType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * Mathf.Pow(1 - t, 4);
            case EaseType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : 1 - Mathf.Pow(2, 10 - 20 * t) / 2;
            case EaseType.easeOutElastic:
                if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                return 1 + Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f);
            default: return t;
        }
    }
}
