// Stand-in for the iTween plug-in: MoveTo, RotateTo and ScaleTo move the object to the target
// over the given time ("islocal" honoured), then the tween removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Move, Rotate, Scale }

    Kind kind;
    bool local;
    float time, elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, Kind.Move, Hash("position", position, "time", time));
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // Tweens already on the object keep running alongside this one, whereas iTween itself
        // stops older conflicting tweens of the same kind.
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.local = args["islocal"] is bool b && b;
        tween.time = Convert.ToSingle(args["time"] ?? 1f);
        tween.to = (Vector3)args[kind == Kind.Move ? "position" : kind == Kind.Rotate ? "rotation" : "scale"];
        tween.from = tween.Value;
    }

    Vector3 Value
    {
        get => kind == Kind.Move ? (local ? transform.localPosition : transform.position)
            : kind == Kind.Rotate ? (local ? transform.localEulerAngles : transform.eulerAngles) : transform.localScale;
        set
        {
            if (kind == Kind.Scale) transform.localScale = value;
            else if (kind == Kind.Move && local) transform.localPosition = value;
            else if (kind == Kind.Move) transform.position = value;
            else if (local) transform.localEulerAngles = value;
            else transform.eulerAngles = value;
        }
    }

    void Update()
    {
        elapsed += Engine.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        // Progress is linear here, whereas iTween's default ease is easeOutExpo; keys such as
        // easetype, delay and oncomplete are ignored.
        Value = kind != Kind.Rotate ? Vector3.Lerp(from, to, t)
            : new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t));
        if (t >= 1) Destroy(this);
    }
}
