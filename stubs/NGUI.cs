// Stand-in for the NGUI plug-in's tweens (UITweener, TweenScale) and EventDelegate: a tween plays
// over its duration, an EventDelegate calls its target's method by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction;

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    void Update()
    {
        if (direction == 0) return;
        // The step is linear here, with no easing curve, no loop or ping-pong style and no
        // finished callbacks, all of which NGUI's UITweener has.
        factor = Mathf.Clamp01(factor + direction * Engine.deltaTime / duration);
        OnUpdate(factor);
        if (factor == 0 || factor == 1) direction = 0;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class EventDelegate
{
    readonly string methodName;
    public MonoBehaviour target { get; set; }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            MethodInfo method = d.target?.GetType().GetMethod(d.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.CreateDelegate<Action>(d.target)();
        }
    }
}
