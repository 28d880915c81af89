// Replacement for iTween (a tweening library that no registry serves), written for this project
// from the game's calls: move, scale, rotate, shake and value tweens on the engine's game clock, each
// a component on the tweened object that ends exactly on its target and then calls its oncomplete
// method by name. All ease types run linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each static call adds a tween component to the target and fills in its start and end values.
/// Update advances it on the game clock, and on the final frame it removes the component and calls
/// oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutQuad, easeInCubic, easeOutBack }

    enum Kind { Move, Scale, Rotate, Shake, Value }

    Kind kind;
    Hashtable args;
    float time, elapsed;
    Vector3 from, to, amount;
    Vector3[] path;
    float valueFrom, valueTo;

    /// <summary>
    /// An odd number of arguments silently drops the last one here, whereas iTween's Hash logs an
    /// error and returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Move, args);
        t.from = target.transform.position;
        t.to = args.ContainsKey("position") ? (Vector3)args["position"] : Axes(args, t.from);
        // The current position is put in front only when movetopath is true, whereas iTween
        // defaults it to true. The points are then joined by straight segments, not iTween's
        // smooth curve.
        if (args["path"] is Vector3[] points)
        {
            t.path = (args["movetopath"] is bool toPath && toPath ? new[] { t.from } : new Vector3[0]).Concat(points).ToArray();
            t.to = points[points.Length - 1];
        }
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Scale, args);
        t.from = target.transform.localScale;
        t.to = args.ContainsKey("scale") ? (Vector3)args["scale"] : Axes(args, t.from);
    }

    public static void RotateTo(GameObject target, Vector3 angles, float time)
    {
        iTween t = Launch(target, Kind.Rotate, Hash("time", time));
        t.from = target.transform.eulerAngles;
        t.to = angles;
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Rotate, args);
        t.from = target.transform.eulerAngles;
        t.to = t.from + (Vector3)args["amount"];
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) => ShakePosition(target, Hash("amount", amount, "time", time));

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Shake, args);
        t.from = t.to = target.transform.localPosition;
        t.amount = (Vector3)args["amount"];
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween t = Launch(target, Kind.Value, args);
        t.valueFrom = Convert.ToSingle(args["from"]);
        t.valueTo = Convert.ToSingle(args["to"]);
    }

    /// <summary>A new tween replaces a running one of the same kind on the same object.</summary>
    static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList())
        {
            old.enabled = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        return tween;
    }

    static Vector3 Axes(Hashtable args, Vector3 current) => new Vector3(
        args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : current.x,
        args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : current.y,
        current.z);

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        switch (kind)
        {
            case Kind.Move:
                transform.position = path == null ? Vector3.Lerp(from, to, f) : Along(f);
                break;
            case Kind.Scale:
                transform.localScale = Vector3.Lerp(from, to, f);
                break;
            case Kind.Rotate:
                transform.eulerAngles = Vector3.Lerp(from, to, f);
                break;
            case Kind.Shake:
                transform.localPosition = f < 1 ? from + Vector3.Scale(amount, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) : from;
                break;
            case Kind.Value:
                Send("onupdate", valueFrom + (valueTo - valueFrom) * f);
                break;
        }
        if (f >= 1)
        {
            enabled = false;
            Destroy(this);
            Send("oncomplete", null);
        }
    }

    /// <summary>The point a fraction of the way along the path, point to point.</summary>
    Vector3 Along(float f)
    {
        float[] lengths = path.Zip(path.Skip(1), (a, b) => Length(b - a)).ToArray();
        float left = f * lengths.Sum();
        for (int i = 0; i < lengths.Length; i++)
        {
            if (left <= lengths[i] && lengths[i] > 0)
            {
                return Vector3.Lerp(path[i], path[i + 1], left / lengths[i]);
            }
            left -= lengths[i];
        }
        return path[path.Length - 1];
    }

    static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

    /// <summary>Calls the named callback on its target object, by default the tweened one.</summary>
    void Send(string key, object value)
    {
        if (args[key] is string method)
        {
            (args[key + "target"] as GameObject ?? gameObject).SendMessage(method, value);
        }
    }
}
