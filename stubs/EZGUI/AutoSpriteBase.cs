// Stand-in for the sprite toolkit's animated sprites (AutoSpriteBase, PackedSprite, UVAnimation, SuperSprite): current animation and frame.
using System;
using UnityEngine;

[Serializable]
public class UVAnimation
{
    public string name;
    public int frameCount;
    public float framerate = 15;
    internal int curFrame;

    public UVAnimation()
    {
    }

    public UVAnimation(string name, int frameCount)
    {
        this.name = name;
        this.frameCount = frameCount;
    }

    public int GetCurPosition()
    {
        return curFrame;
    }

    public int GetFrameCount()
    {
        return frameCount;
    }
}

public class AutoSpriteBase : SpriteBase
{
    public UVAnimation[] animations = new UVAnimation[0];
    int current = -1;
    bool playing;
    float frameTime;

    public UVAnimation GetAnim(string name)
    {
        foreach (UVAnimation anim in animations)
        {
            if (anim.name == name) return anim;
        }
        return null;
    }

    public UVAnimation GetCurAnim()
    {
        return current < 0 || current >= animations.Length ? null : animations[current];
    }

    public void PlayAnim(string name)
    {
        PlayAnim(name, 0);
    }

    public void PlayAnim(string name, int frame)
    {
        int index = System.Array.FindIndex(animations, delegate (UVAnimation a) { return a.name == name; });
        // On a blank object, a name that is not found is added as a one-frame placeholder and
        // played, which the real toolkit does not do; otherwise an unknown name plays nothing
        // here.
        if (index < 0 && gameObject.blank) index = Placeholder(animations.Length, name);
        if (index >= 0) Play(index, frame);
    }

    public void PlayAnim(int index, int frame)
    {
        if (index >= animations.Length && gameObject.blank) Placeholder(index, null);
        if (index >= 0 && index < animations.Length) Play(index, frame);
    }

    public void PauseAnim()
    {
        playing = false;
    }

    // A blank sprite (missing art) gets the animation it is asked for.
    int Placeholder(int index, string name)
    {
        int old = animations.Length;
        if (index >= old) System.Array.Resize(ref animations, index + 1);
        for (int i = old; i < animations.Length; i++) animations[i] = new UVAnimation(i == index && name != null ? name : "Anim" + i, 1);
        return index;
    }

    void Play(int index, int frame)
    {
        UVAnimation anim = animations[index];
        if (gameObject.blank && frame >= anim.frameCount) anim.frameCount = frame + 1;
        int shown = Mathf.Max(0, Mathf.Min(frame, anim.frameCount - 1));
        // A sprite that changes to another picture is seen: "frame NAME: N".
        if (index != current || shown != anim.curFrame) Runtime.Print("frame " + name + ": " + shown);
        anim.curFrame = shown;
        current = index;
        playing = true;
        frameTime = 0;
    }

    // A playing animation steps through its frames and stops on the last one.
    void Update()
    {
        UVAnimation anim = GetCurAnim();
        if (!playing || anim == null || anim.framerate <= 0) return;
        frameTime += Time.deltaTime;
        while (frameTime >= 1 / anim.framerate && anim.curFrame < anim.frameCount - 1)
        {
            frameTime -= 1 / anim.framerate;
            anim.curFrame++;
        }
        if (anim.curFrame >= anim.frameCount - 1) playing = false;
    }
}

public class PackedSprite : AutoSpriteBase
{
}

public class SuperSprite : MonoBehaviour
{
}
