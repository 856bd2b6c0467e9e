/*
 * A MonoBehaviour base class with a string-keyed event system. Listeners registered with
 * AddEventListener go into per-name lists in m_EventListeners. DispatchEvent marks the event's
 * sender as this object and calls OnEvent on each listener registered under the event's name;
 * subclasses override OnEvent. Helper methods fetch components from this object, from another
 * object or from a named child, and wrap PackedSprite frame control. Further helpers play sounds
 * only while sound is on, write text or active state only when it changes, and destroy instanced
 * materials through a transform hierarchy.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class DTMonoBehaviour : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Maps an event name to a UnityScript Array of listeners. A name's entry is created by its
    /// first AddEventListener call and stays in the table after its listeners are removed.
    /// </summary>
    public Hashtable m_EventListeners;

    public DTMonoBehaviour()
    {
        m_EventListeners = new Hashtable();
    }

    /// <summary>
    /// Appends the listener to the name's Array, or stores a new one-element Array for a name not
    /// seen before. Duplicates are not checked, so a listener added twice receives each dispatch
    /// twice.
    /// </summary>
    public virtual void AddEventListener(string szEvent, DTMonoBehaviour listener)
    {
        Array listeners = null;
        if (m_EventListeners.ContainsKey(szEvent))
        {
            object entry = m_EventListeners[szEvent];
            if (!(entry is Array))
            {
                // A stored entry that is not already an Array is converted through the Boo runtime
                // before the cast.
                entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Array));
            }
            listeners = (Array)entry;
            listeners.Add(listener);
        }
        else
        {
            listeners = new Array();
            listeners.Add(listener);
            m_EventListeners.Add(szEvent, listeners);
        }
    }

    /// <summary>
    /// Removes every occurrence of the listener under szEvent, comparing by reference. An unknown
    /// name or an unregistered listener changes nothing.
    /// </summary>
    public virtual void RemoveEventListener(string szEvent, DTMonoBehaviour listener)
    {
        if (m_EventListeners.ContainsKey(szEvent))
        {
            object entry = m_EventListeners[szEvent];
            if (!(entry is Array))
            {
                entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Array));
            }
            Array listeners = (Array)entry;
            if (listeners != null)
            {
                for (int i = 0; i < listeners.length; i++)
                {
                    object element = listeners[i];
                    if (!(element is DTMonoBehaviour))
                    {
                        element = Boo.Lang.Runtime.RuntimeServices.Coerce(element, typeof(DTMonoBehaviour));
                    }
                    DTMonoBehaviour registered = (DTMonoBehaviour)element;
                    if (registered == listener)
                    {
                        listeners.RemoveAt(i);
                        // Steps back so the element that shifted into slot i is checked too. For
                        // example, removing B from [A, B, B, C] removes index 1, rechecks index 1
                        // and removes the second B, leaving [A, C].
                        i--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wraps the name in a new DTEvent and passes it to the DTEvent overload, so both paths notify
    /// listeners the same way.
    /// </summary>
    public virtual void DispatchEvent(string szEvent)
    {
        DTEvent evt = new DTEvent();
        evt.Init(szEvent);
        DispatchEvent(evt);
    }

    public virtual void DispatchEvent(DTEvent @event)
    {
        // The sender is stamped before any listener runs, so every OnEvent call can read it.
        @event.SetSender(this);
        // Hashtable returns null for a missing key and the as-cast yields null, so dispatching a
        // name with no listeners does nothing. Listeners are called in the order they were added.
        Array listeners = m_EventListeners[@event.GetName()] as Array;
        if (listeners != null)
        {
            for (int i = 0; i < listeners.length; i++)
            {
                DTMonoBehaviour registered = listeners[i] as DTMonoBehaviour;
                registered.OnEvent(@event);
            }
        }
    }

    /// <summary>
    /// Does nothing by default. Subclasses override it to react to events from objects they
    /// registered with.
    /// </summary>
    public virtual void OnEvent(DTEvent @event)
    {
    }

    public virtual UIActionBtn GetActionButton(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return this.GetActionButton(child.gameObject);
        }
        return null;
    }

    public virtual UIActionBtn GetActionButton()
    {
        // Searches this behaviour's own GameObject.
        return this.GetActionButton(gameObject);
    }

    public virtual UIActionBtn GetActionButton(UnityEngine.GameObject @object)
    {
        // The as-cast gives null when the object has no such component.
        return ((@object.GetComponent(typeof(UIActionBtn)) as UIActionBtn));
    }

    public virtual UIStateToggleBtn GetStateToggleButton(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return GetStateToggleButton(child.gameObject);
        }
        return null;
    }

    public virtual UIStateToggleBtn GetStateToggleButton()
    {
        return GetStateToggleButton(gameObject);
    }

    public virtual UIStateToggleBtn GetStateToggleButton(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(UIStateToggleBtn)) as UIStateToggleBtn));
    }

    public virtual SpriteText GetSpriteText(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return this.GetSpriteText(child.gameObject);
        }
        // Unlike the other child lookups, this one logs a warning naming the child and parent
        // before returning null.
        UnityEngine.Debug.LogWarning(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("GetSpriteText: ", szChildName), " not found in "), @object));
        return null;
    }

    public virtual SpriteText GetSpriteText()
    {
        return this.GetSpriteText(gameObject);
    }

    public virtual SpriteText GetSpriteText(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(SpriteText)) as SpriteText));
    }

    public virtual PackedSprite GetPackedSprite(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return this.GetPackedSprite(child.gameObject);
        }
        return null;
    }

    public virtual PackedSprite GetPackedSprite()
    {
        return this.GetPackedSprite(base.gameObject);
    }

    public virtual PackedSprite GetPackedSprite(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(PackedSprite)) as PackedSprite));
    }

    public virtual DTFlashAnimator GetFlashAnimator(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return GetFlashAnimator(child.gameObject);
        }
        return null;
    }

    public virtual DTFlashAnimator GetFlashAnimator()
    {
        return GetFlashAnimator(gameObject);
    }

    public virtual DTFlashAnimator GetFlashAnimator(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(DTFlashAnimator)) as DTFlashAnimator));
    }

    public virtual SuperSprite GetSuperSprite(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return GetSuperSprite(child.gameObject);
        }
        return null;
    }

    public virtual SuperSprite GetSuperSprite()
    {
        return GetSuperSprite(gameObject);
    }

    public virtual SuperSprite GetSuperSprite(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(SuperSprite)) as SuperSprite));
    }

    public virtual UnityEngine.MeshFilter GetMeshFilter(UnityEngine.GameObject @object, string szChildName)
    {
        UnityEngine.Transform child = @object.transform.Find(szChildName);
        if (child)
        {
            return GetMeshFilter(child.gameObject);
        }
        return null;
    }

    public virtual UnityEngine.MeshFilter GetMeshFilter()
    {
        return GetMeshFilter(gameObject);
    }

    public virtual UnityEngine.MeshFilter GetMeshFilter(UnityEngine.GameObject @object)
    {
        return ((@object.GetComponent(typeof(UnityEngine.MeshFilter)) as UnityEngine.MeshFilter));
    }

    /// <summary>
    /// Starting the named animation at iFrame and pausing at once leaves the sprite showing that
    /// frame. Objects without a PackedSprite are ignored.
    /// </summary>
    public virtual void SetSpriteFrame(UnityEngine.GameObject sprite, string szAnim, int iFrame)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        if (obj)
        {
            obj.PlayAnim(szAnim, iFrame);
            obj.PauseAnim();
        }
    }

    public virtual void SetSpriteFrame(UnityEngine.GameObject sprite, int iFrame)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        if (obj)
        {
            // Selects the first animation by index instead of by name.
            obj.PlayAnim(0, iFrame);
            obj.PauseAnim();
        }
    }

    public virtual string GetSpriteAnim(UnityEngine.GameObject sprite)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        // Returns an empty string when there is no PackedSprite or no current animation.
        if ((obj) && (obj.GetCurAnim() != null))
        {
            return obj.GetCurAnim().name;
        }
        return string.Empty;
    }

    public virtual int GetSpriteFrame(UnityEngine.GameObject sprite)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        // Returns 0 when there is no sprite or animation, the same value as a real first frame.
        if ((obj) && (obj.GetCurAnim() != null))
        {
            return obj.GetCurAnim().GetCurPosition();
        }
        return 0;
    }

    public virtual int GetSpriteFrameCount(UnityEngine.GameObject sprite)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        // Returns 0 when there is no PackedSprite or no current animation.
        if ((obj) && (obj.GetCurAnim() != null))
        {
            return obj.GetCurAnim().GetFrameCount();
        }
        return 0;
    }

    public virtual void PlaySpriteAnim(UnityEngine.GameObject sprite, string szAnim)
    {
        PackedSprite obj = ((sprite.GetComponent(typeof(PackedSprite)) as PackedSprite));
        if (obj)
        {
            obj.PlayAnim(szAnim);
        }
    }

    public virtual void PlaySound(UnityEngine.AudioSource source)
    {
        this.PlaySound(source, null, false);
    }

    public virtual void PlaySound(UnityEngine.AudioSource source, UnityEngine.AudioClip clip)
    {
        this.PlaySound(source, clip, false);
    }

    public virtual void PlaySound(UnityEngine.AudioSource source, UnityEngine.AudioClip clip, bool bAsOneShot)
    {
        // Nothing plays while BasicGame reports sound off, whichever overload was used.
        if (BasicGame.GetInstance().IsSoundOn())
        {
            // With a null clip, the source replays whatever clip it already holds.
            if (clip)
            {
                // A one-shot plays alongside the source without changing source.clip. Otherwise
                // the clip is assigned and the source restarts with it.
                if (bAsOneShot)
                {
                    source.PlayOneShot(clip);
                }
                else
                {
                    source.clip = clip;
                    source.Play();
                }
            }
            else
            {
                source.Play();
            }
        }
    }

    public virtual void SetText(SpriteText spriteText, string szText)
    {
        // Assigns only when the text differs, so setting the same string again causes no write.
        if (szText != spriteText.Text)
        {
            spriteText.Text = szText;
        }
    }

    public virtual void SetActive(UnityEngine.GameObject @object, bool bActive)
    {
        // Compares against activeSelf, the object's own flag, and calls SetActive only on a
        // change.
        if (bActive != @object.activeSelf)
        {
            @object.SetActive(bActive);
        }
    }

    public virtual void TryDestroyMaterial(UnityEngine.Transform transform)
    {
        // Destroys the renderer's material only when its name contains "(Instance)", the suffix
        // Unity gives per-renderer material copies. The caller must ensure the transform has a
        // renderer.
        if (transform.renderer.material.name.IndexOf("(Instance)") != -1)
        {
            UnityEngine.Object.Destroy(transform.renderer.material);
        }
    }

    /// <summary>
    /// Walks the hierarchy depth-first, handling a node's material before its children. Nodes
    /// without a renderer are skipped, but their children are still visited.
    /// </summary>
    public virtual void TryDestroyMaterialRecursively(UnityEngine.Transform transform)
    {
        if (transform.renderer)
        {
            TryDestroyMaterial(transform);
        }
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is UnityEngine.Transform))
            {
                current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
            }
            UnityEngine.Transform child = (UnityEngine.Transform)current;
            TryDestroyMaterialRecursively(child);
            UnityRuntimeServices.Update(enumerator, child);
        }
    }
}
