// Stand-in for iTween: MoveTo, MoveFrom and ScaleFrom add a component that moves or scales its object
// linearly over the given time, frame by frame (loopType pingPong goes back and forth for ever).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Vector3 from, to;
    float time = 1, elapsed;
    bool local, scale, pingPong;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Move(target, args, false);
    public static void MoveFrom(GameObject target, Hashtable args) => Move(target, args, true);

    public static void ScaleFrom(GameObject target, Vector3 amount, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.scale = true;
        tween.time = time;
        (tween.from, tween.to) = (amount, target.transform.localScale);
        tween.Apply(0);
    }

    static void Move(GameObject target, Hashtable args, bool backwards)
    {
        var tween = target.AddComponent<iTween>();
        tween.local = args["islocal"] is bool b && b;
        var now = tween.local ? target.transform.localPosition : target.transform.position;
        var end = args["position"] is Vector3 p ? p : now;
        if (args.ContainsKey("x")) end.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) end.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        tween.pingPong = string.Equals(args["loopType"] as string, "pingPong", StringComparison.OrdinalIgnoreCase);
        (tween.from, tween.to) = backwards ? (end, now) : (now, end);
        tween.Apply(0);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = elapsed / time;
        if (pingPong) k = k % 2 > 1 ? 2 - k % 2 : k % 2;
        Apply(Math.Min(k, 1));
        if (!pingPong && k >= 1) Destroy(this);
    }

    void Apply(float k)
    {
        // The step is always linear and any easetype entry in the hash is ignored, whereas iTween
        // applies the ease it is given and uses an ease-out curve when none is set.
        var v = from + (to - from) * k;
        if (scale) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }
}
