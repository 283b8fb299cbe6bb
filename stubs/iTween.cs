// Replacement for iTween, the tweening library: a tween added to its object that goes linearly from one
// Vector3 to another over the frames that the engine runs, with the calls and arguments that the menu uses.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none
    }

    public enum EaseType
    {
        linear
    }

    private Hashtable args;
    private Vector3 from, to;
    private float time, elapsed;
    private bool scales, done;

    // The arguments in name, value pairs; names ignore case.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    // Takes the object's localScale to the scale in the given time.
    public static iTween ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = ValueTo(target, Hash("from", target.transform.localScale, "to", scale, "time", time));
        tween.scales = true;
        return tween;
    }

    // Goes from "from" to "to" over "time", sending "onupdate" with the value to the object each frame
    // and "oncomplete" to "oncompletetarget" at the end.
    public static iTween ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = (Vector3)args["from"];
        tween.to = (Vector3)args["to"];
        tween.time = (float)args["time"];
        return tween;
    }

    void Update()
    {
        if (done) return;
        elapsed += Time.deltaTime;
        float t = elapsed >= time ? 1 : elapsed / time;
        Vector3 value = Vector3.Lerp(from, to, t);
        if (scales) transform.localScale = value;
        else if (args["onupdate"] is string onUpdate) gameObject.SendMessage(onUpdate, value);
        if (t < 1) return;
        done = true;
        if (args["oncomplete"] is string onComplete) ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage(onComplete);
    }
}
