// Replacement for the NGUI 3 tweens, written from what the game calls: each runs from `from` to `to`
// over `duration` after `delay`, in the styles Once, Loop and PingPong; ResetToBeginning restarts
// it; a Once tween that ends disables itself and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay;
    public float duration = 1;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime, mFactor, mDirection = 1;

    void Start() { Update(); }

    void Update()
    {
        float delta = ignoreTimeScale ? Engine.step : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;
        mFactor += (duration > 0 ? 1f / duration : 1000f) * delta * mDirection;
        if (style == Style.Loop && mFactor > 1) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && mFactor > 1) { mFactor = 2 - mFactor; mDirection = -1; }
        else if (style == Style.PingPong && mFactor < 0) { mFactor = -mFactor; mDirection = 1; }
        if (style == Style.Once && (mFactor > 1 || mFactor < 0))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
        }
        else OnUpdate(mFactor);
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0 ? 1 : 0;
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;
    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>Turns through the Euler angles between from and to.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }
}
