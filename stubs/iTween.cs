// Stand-in for the iTween library: a small working replacement for the calls the game makes
// (Hash, MoveBy by "x"/"y"/"z" over "time" with easeType and loopType, ShakePosition, Stop). Each
// tween is a component on its object, advanced every frame in scaled time while the object is
// active.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }
    public enum LoopType { none, loop, pingPong }

    Vector3 amount;
    float time = 1f;
    /// <summary>
    /// The iTween library defaults to easeOutExpo. This stub defaults to easeInOutQuad and offers
    /// only linear and easeInOutQuad.
    /// </summary>
    EaseType easeType = EaseType.easeInOutQuad;
    LoopType loopType = LoopType.none;
    bool shake;
    bool forward = true;
    float elapsed;
    Vector3 applied;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float fallback = 0) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
        tween.time = Get(args, "time", 1f);
        if (args["easeType"] is EaseType ease) tween.easeType = ease;
        if (args["loopType"] is LoopType loop) tween.loopType = loop;
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = amount;
        tween.time = time;
        tween.shake = true;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (Time.deltaTime <= 0) return;
        elapsed += Time.deltaTime;
        float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
        Vector3 offset;
        if (shake)
        {
            float s = 1 - p;
            offset = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * s, UnityEngine.Random.Range(-amount.y, amount.y) * s, UnityEngine.Random.Range(-amount.z, amount.z) * s);
        }
        else
        {
            float t = forward ? p : 1 - p;
            offset = amount * (easeType == EaseType.easeInOutQuad ? (t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)) : t);
        }
        transform.position += offset - applied;
        applied = offset;
        if (p < 1) return;
        if (shake || loopType == LoopType.none)
        {
            enabled = false;
            Destroy(this);
            return;
        }
        elapsed = 0;
        if (loopType == LoopType.pingPong) forward = !forward;
        else { transform.position -= applied; applied = Vector3.zero; }
    }
}
