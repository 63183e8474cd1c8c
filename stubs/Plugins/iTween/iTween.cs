// Stand-in for iTween (free tweening plug-in): MoveTo/ScaleTo move or scale an object over scaled time, then call `oncomplete` by name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInCubic,
        easeInOutQuart,
        spring,
    }

    string m_type;
    Vector3 m_from;
    Vector3 m_to;
    float m_time;
    float m_delay;
    float m_elapsed;
    bool m_started;
    EaseType m_easeType;
    string m_onComplete;
    GameObject m_onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    // args: "position", "time", "easetype", optional "delay", "oncomplete" and "oncompletetarget".
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", (Vector3)args["position"]);
    }

    // args: "scale", "time", "easetype".
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", (Vector3)args["scale"]);
    }

    // A new tween replaces a running one of the same kind on that object.
    static void Launch(GameObject target, Hashtable args, string type, Vector3 to)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.m_type == type)
            {
                old.enabled = false;
                Destroy(old);
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.m_type = type;
        tween.m_to = to;
        // A missing "time" or "delay" becomes 0 here, so a tween given no time jumps straight to
        // its end. Real iTween uses a default time of one second.
        tween.m_time = System.Convert.ToSingle(args["time"]);
        tween.m_delay = System.Convert.ToSingle(args["delay"]);
        // A missing "easetype" throws here, and so does one given as a string. Real iTween has a
        // default ease and also accepts ease names as strings.
        tween.m_easeType = (EaseType)args["easetype"];
        tween.m_onComplete = (string)args["oncomplete"];
        tween.m_onCompleteTarget = (GameObject)args["oncompletetarget"];
    }

    Vector3 Current()
    {
        return m_type == "scale" ? transform.localScale : transform.position;
    }

    void Apply(Vector3 v)
    {
        if (m_type == "scale")
            transform.localScale = v;
        else
            transform.position = v;
    }

    void Update()
    {
        if (m_delay > 0f)
        {
            m_delay -= Time.deltaTime;
            return;
        }
        if (!m_started)
        {
            m_from = Current();
            m_started = true;
        }

        m_elapsed += Time.deltaTime;
        float t = m_time > 0f ? Mathf.Clamp01(m_elapsed / m_time) : 1f;
        Apply(t < 1f ? m_from + (m_to - m_from) * Ease(t) : m_to);
        if (t < 1f)
            return;

        enabled = false;
        Destroy(this);
        // With no "oncompletetarget", this stub sends no callback. Real iTween then calls the
        // method on the tweened object itself.
        if (m_onComplete != null && m_onCompleteTarget != null)
            m_onCompleteTarget.SendMessage(m_onComplete, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (m_easeType)
        {
        case EaseType.easeInCubic:
            return t * t * t;
        case EaseType.spring:
            // overshoots the end and settles back on it
            return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * (1f - t) * (1f - t);
        default:
            // easeInOutQuart
            if (t < 0.5f)
                return 8f * t * t * t * t;
            t = t - 1f;
            return 1f - 8f * t * t * t * t;
        }
    }
}
