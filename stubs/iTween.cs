// Stand-in for the iTween tweening library, written from its callers in src/: moves and z
// rotations over time on the frame loop, with delay, looping and an oncomplete message. Every ease
// is linear. A new tween of the same kind on an object replaces the one running there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    internal static readonly List<iTween> tweens = new List<iTween>();
    GameObject target;
    Hashtable args;
    bool rotate, by, begun;
    float elapsed;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, false, false);
    public static void MoveBy(GameObject target, Hashtable args) => Add(target, args, false, true);
    public static void RotateTo(GameObject target, Hashtable args) => Add(target, args, true, false);
    public static void RotateBy(GameObject target, Hashtable args) => Add(target, args, true, true);

    static void Add(GameObject target, Hashtable args, bool rotate, bool by)
    {
        tweens.RemoveAll(t => t.target == target && t.rotate == rotate);
        tweens.Add(new iTween { target = target, args = args, rotate = rotate, by = by });
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    Vector3 Current => rotate ? target.transform.eulerAngles : target.transform.position;

    /// <summary>Advances every tween whose object is active by one frame.</summary>
    internal static void Tick(float dt)
    {
        foreach (iTween t in tweens.ToArray())
        {
            if (!t.target)
                tweens.Remove(t);
            else if (tweens.Contains(t) && t.target.activeInHierarchy)
                t.Advance(dt);
        }
    }

    void Advance(float dt)
    {
        elapsed += dt;
        float delay = Number("delay", 0), time = Number("time", 1);
        if (elapsed < delay)
            return;
        if (!begun)
        {
            begun = true;
            from = Current;
            Vector3 offset = by ? new Vector3(0, 0, 0) : from;
            to = by ? from : new Vector3(0, 0, 0);
            // Reads only x, y and z, so a position, rotation or amount vector passed as real
            // iTween allows is ignored here.
            to = new Vector3(to.x + Number("x", offset.x), to.y + Number("y", offset.y), to.z + Number("z", offset.z));
        }
        float p = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        Vector3 value = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
        if (rotate)
            target.transform.eulerAngles = value;
        else
            target.transform.position = value;
        if (p < 1)
            return;
        // Only a LoopType value works here; a string name throws on the cast, whereas real iTween
        // accepts one.
        LoopType loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        elapsed = delay;
        if (loop == LoopType.pingPong)
            (from, to) = (to, from);
        else if (loop == LoopType.none)
        {
            tweens.Remove(this);
            if (args.ContainsKey("oncomplete"))
                ((GameObject)args["oncompletetarget"] ?? target).SendMessage((string)args["oncomplete"]);
        }
    }
}
