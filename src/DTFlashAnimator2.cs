/*
 * Plays keyframed 2D animations by moving, rotating, scaling and tinting child part objects of a
 * "Parts" transform under this object. Clips are registered by name as track data arrays and
 * loaded into one reusable DTFlashAnimation2, whose tracks hold a current and a next keyframe.
 * Each Update turns elapsed seconds into a frame index, steps every track forward and fires
 * keyframe events. UpdateParts then interpolates each track onto its named part and hides parts no
 * track uses. Event handlers may start or stop a clip mid-update, and m_bAnimChanged tells the
 * remaining steps to stop working on stale clip state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class DTFlashAnimator2 : DTMonoBehaviour
{
    /// <summary>
    /// Divided by 1000 when applied, so a value of 1 maps 500 animation units to 0.5 local units.
    /// </summary>
    public float m_fFlashToUnityScale = 1;

    public float m_fAnimationSpeed = 1;

    public string m_szDefaultAnim;

    public bool m_bLoopAnim = true;

    public bool m_bResetAnimOnActivate;

    public bool m_bIsManaged = true;

    public int m_iBaseManagedLayer;

    public float m_fNonManagedSpread = 5;

    public bool m_b2D;

    public AudioSource m_SyncSound;

    private Transform m_Parts;

    /// <summary>
    /// m_AllParts and m_AllNamedParts are parallel: index j of one is the transform whose unique
    /// key in m_NamedParts is index j of the other.
    /// </summary>
    private Array m_AllParts;

    private Hashtable m_NamedParts;

    private Array m_AllNamedParts;

    /// <summary>
    /// Rebuilt on every UpdateParts call; holds the keys of parts that some track drew this frame.
    /// </summary>
    private Hashtable m_ActiveParts;

    private Hashtable m_Anims;

    private string m_szCurrentAnim;

    private DTFlashAnimation2 m_CurrentAnim;

    /// <summary>
    /// Seconds since the clip started, while m_fTime is the same position counted in whole frames.
    /// </summary>
    private float m_fCummulativeTime;

    private float m_fTime;

    /// <summary>
    /// Cleared at the start of each Update and set by PlayAnimFromData or StopAnim, so code after
    /// an event dispatch can tell that the clip was replaced or stopped.
    /// </summary>
    private bool m_bAnimChanged;

    private bool m_bPlaying;

    private DTFlashAnimationEvent2 m_AnimEvent;

    private DTEvent m_AnimEndedEvent;

    /// <summary>
    /// Event names used as identifiers in dispatched events; they are not serialized.
    /// </summary>
    [NonSerialized]
    public static string Event_AnimEnded = "Event_AnimEnded";

    [NonSerialized]
    public static string Event_AnimEvent = "Event_AnimEvent";

    public DTFlashAnimator2()
    {
        // Created here rather than in Awake, so AddAnimation works even if it is called before
        // Awake; Hashtable.Add throws on a clip name that is already registered.
        m_Anims = new Hashtable();
    }

    public virtual void Awake()
    {
        m_Parts = transform.Find("Parts");
        InitAnimatedParts();
        // An empty clip object that PlayAnimFromData fills through LoadData; the same instance is
        // reused for every clip.
        m_CurrentAnim = (DTFlashAnimation2)ScriptableObject.CreateInstance(typeof(DTFlashAnimation2));
    }

    public virtual void InitAnimatedParts()
    {
        m_NamedParts = new Hashtable();
        m_AllNamedParts = new Array();
        m_AllParts = new Array();
        AddParts(m_Parts);
        m_ActiveParts = new Hashtable();
        m_AnimEvent = new DTFlashAnimationEvent2();
        m_AnimEndedEvent = new DTEvent();
        m_AnimEndedEvent.Init(Event_AnimEnded);
    }

    /// <summary>
    /// Duplicate child names get a numeric suffix that starts at 2, so three children named "Arm"
    /// become "Arm", "Arm_2", "Arm_3". UpdateParts repeats the same scheme when several tracks name
    /// one object in the same frame.
    /// </summary>
    public virtual void AddParts(Transform parts)
    {
        foreach (Transform part in parts)
        {
            string baseName = part.gameObject.name;
            string name = baseName;
            int i = 1;

            while (m_NamedParts.ContainsKey(name))
                name = baseName + "_" + ++i;

            // The value is null when the child has no DTFlashAnimationPart2; UpdateParts later
            // warns about such names.
            m_NamedParts[name] = part.gameObject.GetComponent(typeof(DTFlashAnimationPart2)) as DTFlashAnimationPart2;
            m_AllNamedParts.Add(name);
            m_AllParts.Add(part);
            // Parks each new part far along negative x until a track positions it.
            part.position = new Vector3(-9999, part.position.y, part.position.z);
        }

        // Reparenting is done after the foreach because moving a child out of the transform being
        // enumerated would change that enumeration. Parts taken from another transform end up
        // under m_Parts.
        int iNbParts = m_AllParts.length;
        for (int i = 0; i < iNbParts; i++)
        {
            var part = m_AllParts[i] as Transform;
            if (part.parent != m_Parts)
                part.parent = m_Parts;
        }
    }

    /// <summary>
    /// Removes each given transform from all three part collections by its shared index in the
    /// parallel arrays, and optionally destroys its GameObject. Transforms that were never added
    /// are skipped.
    /// </summary>
    public virtual void RemoveParts(Array parts, bool bDestroy)
    {
        int count = parts.length;

        for (int i = 0; i < count; i++)
        {
            var part = parts[i] as Transform;
            int len = m_AllNamedParts.length;

            for (int j = 0; j < len; j++)
            {
                var candidate = m_AllParts[j] as Transform;
                if (candidate == part)
                {
                    m_AllParts.RemoveAt(j);

                    var name = m_AllNamedParts[j] as string;
                    m_AllNamedParts.RemoveAt(j);
                    m_NamedParts.Remove(name);

                    if (bDestroy)
                        Destroy(part.gameObject);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// On reactivation this restarts the default clip only when the reset flag is set; Start plays
    /// it on first activation either way.
    /// </summary>
    public virtual void OnEnable()
    {
        if (m_bResetAnimOnActivate)
            StartDefaultAnim();
    }

    public virtual void Start()
    {
        StartDefaultAnim();
    }

    /// <summary>
    /// Skipped when no default name is set; an unregistered name only logs a warning.
    /// </summary>
    public virtual void StartDefaultAnim()
    {
        if (m_szDefaultAnim != string.Empty)
        {
            if (m_Anims.ContainsKey(m_szDefaultAnim))
            {
                PlayAnim(m_szDefaultAnim);
            }
            else
            {
                Debug.LogWarning((this + ": The default animation " + m_szDefaultAnim)
                    + " was not found.");
            }
        }
    }

    public virtual void AddAnimation(string szAnimName, Array trackDatas)
    {
        m_Anims.Add(szAnimName, trackDatas);
    }

    public virtual string GetCurrentAnim()
    {
        return m_szCurrentAnim;
    }

    /// <summary>
    /// Does nothing while the GameObject is inactive, so a clip requested then is not played later
    /// either.
    /// </summary>
    public virtual void PlayAnim(string szName)
    {
        if (!gameObject.activeSelf)
            return;

        if (m_Anims.ContainsKey(szName))
        {
            var animData = m_Anims[szName] as Array;
            PlayAnimFromData(szName, animData);
        }
        else
        {
            Debug.LogWarning((this + ": The animation " + szName)
                + " was not found.");
        }
    }

    /// <summary>
    /// Order matters: the tracks must be loaded and reset before the time-zero events fire, and the
    /// parts are posed at once, so the first frame shows even before the next Update.
    /// </summary>
    public virtual void PlayAnimFromData(string szName, Array animData)
    {
        if (!gameObject.activeSelf)
            return;

        m_szCurrentAnim = szName;
        m_CurrentAnim.LoadData(animData);

        ResetAnim();
        TriggerInitialEvents();
        UpdateParts();

        m_bAnimChanged = true;
        m_bPlaying = true;
    }

    /// <summary>
    /// Parts keep their last pose; Update stops advancing until a clip is played again.
    /// </summary>
    public virtual void StopAnim()
    {
        m_bPlaying = false;
        m_bAnimChanged = true;
    }

    public virtual void StopAnimRecursively()
    {
        StopAnimRecursively(transform);
    }

    /// <summary>
    /// Visits this transform and all its descendants depth-first, stopping every DTFlashAnimator2
    /// found, including the one on the starting object.
    /// </summary>
    public virtual void StopAnimRecursively(Transform transform)
    {
        var animator = transform.GetComponent(typeof(DTFlashAnimator2)) as DTFlashAnimator2;
        if (animator)
            animator.StopAnim();

        foreach (Transform child in transform)
            StopAnimRecursively(child);
    }

    public virtual void ResetAnimRecursively()
    {
        ResetAnimRecursively(transform);    
    }

    public virtual void ResetAnimRecursively(Transform transform)
    {
        var animator = transform.GetComponent(typeof(DTFlashAnimator2)) as DTFlashAnimator2;
        if (animator)
            animator.ResetAnim();

        foreach (Transform child in transform)
            ResetAnimRecursively(child);
    }

    /// <summary>
    /// Rewinds time and every track. A track gets a current keyframe only if its first keyframe is
    /// at frame 0; later-starting tracks stay at -1 with no current frame until
    /// UpdateAnimationForward primes them.
    /// </summary>
    public virtual void ResetAnim()
    {
        m_fCummulativeTime = 0;
        m_fTime = 0;
        DTFlashAnimationKeyFrame2 keyFrame = null;

        int len = m_CurrentAnim.m_Tracks.length;
        for (int i = 0; i < len; i++)
        {
            var track = m_CurrentAnim.m_Tracks[i] as DTFlashAnimationTrack2;
            track.m_iCurrentFrame = -1;
            track.m_CurrentFrame = null;
            track.m_NextFrame = null;

            if (track.m_KeyFrames.length > 0)
            {
                keyFrame = track.m_KeyFrames[0] as DTFlashAnimationKeyFrame2;
                if (keyFrame.m_fTime == 0)
                {
                    track.m_iCurrentFrame = 0;
                    track.m_CurrentFrame = keyFrame;
                }

                if (track.m_iCurrentFrame != -1 && track.m_iCurrentFrame < track.m_KeyFrames.length - 1)
                {
                    keyFrame = track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame2;
                    track.m_NextFrame = keyFrame;
                }
            }
        }
    }

    /// <summary>
    /// UpdateAnimationForward fires events only when a track primes or steps onto a keyframe, so
    /// the events on keyframes already current at frame 0 are fired here.
    /// </summary>
    public virtual void TriggerInitialEvents()
    {
        var numTracks = m_CurrentAnim.m_Tracks.length;
        for (int i = 0; i < numTracks; i++)
        {
            var track = m_CurrentAnim.m_Tracks[i] as DTFlashAnimationTrack2;
            // Tracks that start after frame 0 have no current frame yet and are skipped.
            if (track.m_CurrentFrame && track.m_CurrentFrame.m_Events != null && track.m_CurrentFrame.m_Events.length > 0)
            {
                for (int j = 0; j < track.m_CurrentFrame.m_Events.length; j++)
                {
                    var szEvent = track.m_CurrentFrame.m_Events[j] as string;
                    DispatchAnimEvent(szEvent);
                }
            }
        }
    }

    public virtual void Update()
    {
        m_bAnimChanged = false;

        if (m_CurrentAnim && m_bPlaying)
        {
            // Scaled delta; ignored while the sync sound plays, because time then follows the
            // audio clip's playback position.
            double fElapsedTime = Time.deltaTime * m_fAnimationSpeed;

            if (m_SyncSound && m_SyncSound.isPlaying)
                m_fCummulativeTime = m_SyncSound.time;
            else
                m_fCummulativeTime += (float)fElapsedTime;

            // The constant is one frame in seconds, so this counts 30 frames per second, rounded
            // up: 0.05 s gives ceil(1.5) = 2.
            m_fTime = Mathf.Ceil(m_fCummulativeTime / 0.033333335f);

            UpdateAnimationForward();

            // Events from UpdateAnimationForward may already have switched the clip, which sets
            // m_bAnimChanged and keeps the loop branch from touching the new clip.
            if (m_fTime >= m_CurrentAnim.m_fDuration)
            {
                // at animation end
                DispatchEvent(m_AnimEndedEvent);
                if (!m_bAnimChanged && m_bLoopAnim)
                {
                    // Wraps by exactly one clip length in seconds and in frames: with a 30-frame
                    // clip and 1.02 s elapsed, m_fTime is 31, and this leaves 0.02 s and frame 1.
                    m_fCummulativeTime -= m_CurrentAnim.m_fDuration * 0.033333335f;
                    m_fTime -= m_CurrentAnim.m_fDuration;

                    // After the rewind, the time-zero events fire again and tracks step up to the
                    // wrapped time, so keyframes early in the next pass are not missed.
                    ResetAnim();
                    TriggerInitialEvents();
                    UpdateAnimationForward();
                }
                else if (!m_bAnimChanged)
                {
                    // A clip that doesn't loop stops at its end, so its end is dispatched once.
                    m_bPlaying = false;
                }
            }

            // Skipped when an event started a new clip, because PlayAnimFromData has already posed
            // the parts for it.
            if (!m_bAnimChanged)
                UpdateParts();

        }
    }

    /// <summary>
    /// Advances each track to the keyframe that holds at m_fTime, firing the events of every
    /// keyframe it lands on in order. It returns at once when a handler changes the clip, because
    /// the loaded tracks may no longer be the ones this loop is walking.
    /// </summary>
    public virtual void UpdateAnimationForward()
    {
        var i = 0;
        string szEvent = null;
        var numTracks = m_CurrentAnim.m_Tracks.length;

        for (int j = 0; j < numTracks; j++)
        {
            var track = m_CurrentAnim.m_Tracks[j] as DTFlashAnimationTrack2;

            // if a track's first keyframe starts > 0, prime
            // since we can't jump back anymore
            if (!track.m_CurrentFrame)
            {
                // Priming: the first keyframe becomes current once m_fTime reaches its frame, and
                // its events fire then.
                var keyFrame = track.m_KeyFrames[0] as DTFlashAnimationKeyFrame2;
                if (m_fTime >= keyFrame.m_fTime)
                {
                    track.m_iCurrentFrame = 0;
                    track.m_CurrentFrame = keyFrame;
                    if (track.m_CurrentFrame.m_Events != null && track.m_CurrentFrame.m_Events.length > 0)
                    {
                        for (i = 0; i < track.m_CurrentFrame.m_Events.length; i++)
                        {
                            szEvent = track.m_CurrentFrame.m_Events[i] as string;
                            DispatchAnimEvent(szEvent);
                            if (m_bAnimChanged)
                                return;
                        }
                    }
                }

                if (track.m_iCurrentFrame != -1 && track.m_iCurrentFrame < track.m_KeyFrames.length - 1)
                {
                    keyFrame = track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame2;
                    track.m_NextFrame = keyFrame;
                }

            }

            // A loop rather than a single step, so a large time jump passes through every skipped
            // keyframe and fires all their events; with no next frame the track holds its last
            // keyframe.
            while (track.m_NextFrame && m_fTime >= track.m_NextFrame.m_fTime)
            {
                // step to next keyframe
                track.m_iCurrentFrame += 1;
                track.m_CurrentFrame = track.m_KeyFrames[track.m_iCurrentFrame] as DTFlashAnimationKeyFrame2;
                if (track.m_iCurrentFrame < track.m_KeyFrames.length - 1)
                    track.m_NextFrame = track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame2;
                else
                    track.m_NextFrame = null;

                // fire any events on the current frame
                if (track.m_CurrentFrame.m_Events != null && track.m_CurrentFrame.m_Events.length > 0)
                {
                    for (i = 0; i < track.m_CurrentFrame.m_Events.length; i++)
                    {
                        szEvent = track.m_CurrentFrame.m_Events[i] as string;
                        DispatchAnimEvent(szEvent);
                        if (m_bAnimChanged)
                            return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Poses and activates one part per track that has a current keyframe naming an object, then
    /// deactivates every registered part that no track claimed this frame.
    /// </summary>
    public virtual void UpdateParts()
    {
        m_ActiveParts.Clear();
        var numTracks = m_CurrentAnim.m_Tracks.length;

        for (int i = 0; i < numTracks; i++)
        {
            var track = m_CurrentAnim.m_Tracks[i] as DTFlashAnimationTrack2;

            if (track.m_CurrentFrame && track.m_CurrentFrame.m_szObjectName != string.Empty)
            {
                int iNameExtension = 1;
                var baseName = track.m_CurrentFrame.m_szObjectName;
                var name = baseName;
                DTFlashAnimationPart2 part = m_NamedParts[name] as DTFlashAnimationPart2;

                if (!part)
                    Debug.LogWarning("Animated Part " + name + " not found.");

                // A second track naming the same object in one frame takes the next suffixed copy
                // ("Arm_2"); when no copy with that suffix exists, part becomes null and the track
                // draws nothing.
                while (part != null && m_ActiveParts.ContainsKey(name))
                {
                    iNameExtension++;
                    name = baseName + "_" + iNameExtension;
                    part = m_NamedParts[name] as DTFlashAnimationPart2;
                }

                if (part)
                {
                    if (!part.m_Transform)
                        continue;

                    if (!part.gameObject.activeSelf)
                        part.gameObject.SetActive(true);

                    m_ActiveParts[name] = part;

                    if (m_bIsManaged)
                    {
                        // Earlier tracks draw on higher layers, 1000 apart: with 3 tracks and base
                        // 0, track 0 starts at 3000 and track 2 at 1000. Child sprites are placed
                        // just above their part's layer.
                        int iLayerStart = m_iBaseManagedLayer + m_CurrentAnim.m_Tracks.length * 1000 - i * 1000;
                        var sprite = part.GetComponent(typeof(PackedSprite)) as PackedSprite;
                        if (sprite && sprite.managed && sprite.manager)
                            sprite.SetDrawLayer(iLayerStart);

                        int count = 0;
                        foreach (Transform child in part.m_Transform)
                        {
                            var childSprite = child.GetComponent(typeof(PackedSprite)) as PackedSprite;
                            if (childSprite && childSprite.managed && childSprite.manager)
                                if (m_b2D)
                                    childSprite.SetDrawLayer((int)(iLayerStart + Mathf.Round(-child.localPosition.z * 100)));
                                else
                                    childSprite.SetDrawLayer(iLayerStart + count + 1);
                            // Counts every child, so children without a managed sprite still use
                            // up a layer number.
                            count++;
                        }
                    }
                    else
                    {
                        // Without managed layers, tracks are separated along local z instead: with
                        // a spread of 5, track 2 sits at z = 10.
                        float fLayerZ = i * m_fNonManagedSpread;
                        part.m_Transform.localPosition = new Vector3(part.m_Transform.localPosition.x, part.m_Transform.localPosition.y, fLayerZ);
                    }

                    Vector2 position = GetPosition(track);
                    float rotation = GetRotation(track);
                    Vector2 scale = GetScale(track);
                    float alpha = GetAlpha(track);
                    float brightness = GetBrightness(track);
                    Vector2 vPosition = GetTransform(track);

                    // transform offset for movieclip, avoids actually transforming object
                    var offset = new Vector2
                    {
                        x = vPosition.x * (m_fFlashToUnityScale / 1000f),
                        y = vPosition.y * (m_fFlashToUnityScale / 1000f)
                    };

                    if (part.m_Sprite)
                        part.m_Sprite.SetOffset(offset);

                    // A part that is itself an animator gets the offset added to its position,
                    // since it is moved as a whole rather than through a sprite offset.
                    if (part.GetComponent(typeof(DTFlashAnimator2)))
                        position += offset;

                    // Only x and y come from the track; local z keeps the layer depth set above,
                    // and scale z is left unchanged as well.
                    part.m_Transform.localPosition = new Vector3(position.x * (m_fFlashToUnityScale / 1000f), part.m_Transform.localPosition.y, part.m_Transform.localPosition.z);
                    part.m_Transform.localPosition = new Vector3(part.m_Transform.localPosition.x, position.y * (m_fFlashToUnityScale / 1000f), part.m_Transform.localPosition.z);
                    part.m_Transform.localRotation = new Quaternion
                    {
                        eulerAngles = new Vector3(0, 0, rotation)
                    };
                    part.m_Transform.localScale = new Vector3(scale.x, part.m_Transform.localScale.y, part.m_Transform.localScale.z);
                    part.m_Transform.localScale = new Vector3(part.m_Transform.localScale.x, scale.y, part.m_Transform.localScale.z);

                    // Brightness feeds all three colour channels; SetColor divides by 100, so the
                    // track values use a 0–100 range.
                    SetColor(part, new Color(brightness, brightness, brightness, alpha));

                }
            }
        }

        // deactivate all parts that are not in use
        int numAllParts = m_AllNamedParts.length;
        // Walks every registered part, so parts left over from a previous clip are hidden too;
        // entries without a part component are reported instead.
        for (int i = 0; i < numAllParts; i++)
        {
            var name = m_AllNamedParts[i] as string;
            if (!m_ActiveParts.ContainsKey(name))
            {
                var part = m_NamedParts[name] as DTFlashAnimationPart2;
                if (part && part.gameObject.activeSelf)
                    part.gameObject.SetActive(false);
                else if (!part)
                    Debug.LogWarning(name + " does not have a DTFlashAnimationPart2 component.");
            }
        }
    }

    public virtual Vector2 GetPosition(DTFlashAnimationTrack2 track)
    {
        Vector2 position;

        // Holds the current keyframe's value unless the current keyframe tweens and the next
        // keyframe names an object.
        if (!track.m_NextFrame || track.m_NextFrame.m_szObjectName == string.Empty || !track.m_CurrentFrame.m_bTween)
        {
            position = new Vector2(track.m_CurrentFrame.m_fPosX, track.m_CurrentFrame.m_fPosY);
        }
        else
        {
            // Linear blend by frame: current keyframe at frame 10 with x 0, next at 20 with x 100,
            // and m_fTime 15 gives t 0.5 and x 50.
            float t = (m_fTime - track.m_CurrentFrame.m_fTime) / (track.m_NextFrame.m_fTime - track.m_CurrentFrame.m_fTime);
            Vector2 tp = new Vector2((1-t) * track.m_CurrentFrame.m_fPosX + t * track.m_NextFrame.m_fPosX, (1-t) * track.m_CurrentFrame.m_fPosY + t * track.m_NextFrame.m_fPosY);
            position = tp;
        }

        return position;
    }

    public virtual float GetRotation(DTFlashAnimationTrack2 track)
    {
        float rotation;

        if (!track.m_NextFrame || track.m_NextFrame.m_szObjectName == string.Empty || !track.m_CurrentFrame.m_bTween)
        {
            rotation = track.m_CurrentFrame.m_fRot;
        }
        else
        {
            float t = (m_fTime - track.m_CurrentFrame.m_fTime) / (track.m_NextFrame.m_fTime - track.m_CurrentFrame.m_fTime);
            // DeltaAngle takes the shorter turn: from 350 to 10 the delta is 20, so halfway gives
            // 360 rather than swinging through 180.
            float tr = track.m_CurrentFrame.m_fRot + t * Mathf.DeltaAngle(track.m_CurrentFrame.m_fRot, track.m_NextFrame.m_fRot);
            rotation = tr;
        }

        return rotation;
    }

    public virtual Vector2 GetScale(DTFlashAnimationTrack2 track)
    {
        Vector2 scale;

        if (!track.m_NextFrame || track.m_NextFrame.m_szObjectName == string.Empty || !track.m_CurrentFrame.m_bTween)
        {
            scale = new Vector2(track.m_CurrentFrame.m_fScaleX, track.m_CurrentFrame.m_fScaleY);
        }
        else
        {
            // Same blend factor as GetPosition, applied to x and y scale separately.
            float t = (m_fTime - track.m_CurrentFrame.m_fTime) / (track.m_NextFrame.m_fTime - track.m_CurrentFrame.m_fTime);
            Vector2 ts = new Vector2((1-t) * track.m_CurrentFrame.m_fScaleX + t * track.m_NextFrame.m_fScaleX, (1-t) * track.m_CurrentFrame.m_fScaleY + t * track.m_NextFrame.m_fScaleY);
            scale = ts;
        }

        return scale;
    }

    public virtual float GetAlpha(DTFlashAnimationTrack2 track)
    {
        float alpha;

        if (!track.m_NextFrame || track.m_NextFrame.m_szObjectName == string.Empty || !track.m_CurrentFrame.m_bTween)
        {
            alpha = track.m_CurrentFrame.m_fAlpha;
        }
        else
        {
            // Alpha on the 0–100 track scale, blended linearly like position.
            float t = (m_fTime - track.m_CurrentFrame.m_fTime) / (track.m_NextFrame.m_fTime - track.m_CurrentFrame.m_fTime);
            float ta = (1-t) * track.m_CurrentFrame.m_fAlpha + t * track.m_NextFrame.m_fAlpha;
            alpha = ta;
        }

        return alpha;
    }

    public virtual float GetBrightness(DTFlashAnimationTrack2 track)
    {
        float brightness;

        if (!track.m_NextFrame || track.m_NextFrame.m_szObjectName == string.Empty || !track.m_CurrentFrame.m_bTween)
        {
            brightness = track.m_CurrentFrame.m_fBrightness;
        }
        else
        {
            // Brightness on the 0–100 track scale, blended linearly like position.
            float t = (m_fTime - track.m_CurrentFrame.m_fTime) / (track.m_NextFrame.m_fTime - track.m_CurrentFrame.m_fTime);
            float tb = (1-t) * track.m_CurrentFrame.m_fBrightness + t * track.m_NextFrame.m_fBrightness;
            brightness = tb;
        }

        return brightness;
    }

    /// <summary>
    /// Not interpolated: the offset always comes from the current keyframe.
    /// </summary>
    public virtual Vector2 GetTransform(DTFlashAnimationTrack2 track)
    {
        return new Vector2(track.m_CurrentFrame.m_fTransformX, track.m_CurrentFrame.m_fTransformY);
    }

    /// <summary>
    /// One event object is reused for every dispatch; it is re-initialised with the keyframe's
    /// event string each time.
    /// </summary>
    public virtual void DispatchAnimEvent(string szEvent)
    {
        m_AnimEvent.Init(Event_AnimEvent, szEvent);
        DispatchEvent(m_AnimEvent);
    }

    public virtual void SetColor(DTFlashAnimationPart2 partObject, Color color)
    {
        // Scales the 0–100 track values to Unity's 0–1 colour range before applying them down the
        // part hierarchy.
        partObject.m_Color = color / 100f;
        UpdateColorRecursively(partObject);
    }

    /// <summary>
    /// Applies the combined colour of this part and its part ancestors to its renderer, then
    /// repeats for each direct child that has a part component.
    /// </summary>
    public virtual void UpdateColorRecursively(DTFlashAnimationPart2 partObject)
    {
        if (partObject.m_Renderer)
        {
            Color color = GetHierarchicColor(partObject);

            if (color != new Color(1, 1, 1, 1))
            {
                // A tinted part gets half its colour values in rgb, with alpha passed through
                // unchanged.
                partObject.m_Renderer.material.color = new Color(color.r * 0.5f, color.g * 0.5f, color.b * 0.5f, color.a);
            }
            else
            {
                partObject.m_Renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
                // At full white, assigning sharedMaterial back makes the renderer use the shared
                // material again instead of its own copy.
                partObject.m_Renderer.material = partObject.m_Renderer.sharedMaterial;
            }
        }

        foreach (Transform child in partObject.m_Transform)
        {
            var flashAnimPart = child.GetComponent(typeof(DTFlashAnimationPart2)) as DTFlashAnimationPart2;
            if (flashAnimPart)
                UpdateColorRecursively(flashAnimPart);
        }
    }

    /// <summary>
    /// Multiplies this part's colour by the combined colour of the part two transforms up,
    /// recursively. For example, alpha 0.5 under a parent with alpha 0.5 gives 0.25.
    /// </summary>
    public virtual Color GetHierarchicColor(DTFlashAnimationPart2 partObject)
    {
        Color color = partObject.m_Color;

        // Looks two levels up, past the intermediate transform, to find an enclosing part; the
        // chain stops at the first level without one.
        if (partObject.transform.parent && partObject.transform.parent.parent)
        {
            DTFlashAnimationPart2 parent = (DTFlashAnimationPart2)partObject.transform.parent.parent.GetComponent(
                typeof(DTFlashAnimationPart2));

            if (parent)
            {
                Color parentColor = GetHierarchicColor(parent);
                color = color * parentColor;
            }
        }

        return color;
    }
}
