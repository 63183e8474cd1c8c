// Stand-in for iTween (free tweening plug-in): MoveTo/ScaleTo move or scale an object over scaled time, then call `oncomplete` by name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeInOutQuart,
        spring,
    }

    string m_type;
    Vector3 m_from;
    Vector3 m_to;
    float m_time = 1f;
    float m_delay;
    float m_elapsed;
    bool m_started;
    bool m_isLocal;
    EaseType m_easeType = EaseType.easeInOutQuart;
    string m_onComplete;
    GameObject m_onCompleteTarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale");
    }

    // A new tween replaces a running one of the same kind on that object.
    static void Launch(GameObject target, Hashtable args, string type)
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
        if (args.Contains("time"))
            tween.m_time = System.Convert.ToSingle(args["time"]);
        if (args.Contains("delay"))
            tween.m_delay = System.Convert.ToSingle(args["delay"]);
        if (args.Contains("islocal"))
            tween.m_isLocal = (bool)args["islocal"];
        if (args.Contains("easetype"))
        {
            object ease = args["easetype"];
            tween.m_easeType = ease is string ? (EaseType)System.Enum.Parse(typeof(EaseType), (string)ease) : (EaseType)ease;
        }
        if (args.Contains("oncomplete"))
            tween.m_onComplete = (string)args["oncomplete"];
        tween.m_onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;

        Vector3 to = tween.Current();
        if (type == "move" && args.Contains("position"))
            to = (Vector3)args["position"];
        if (type == "scale" && args.Contains("scale"))
            to = (Vector3)args["scale"];
        if (args.Contains("x")) to.x = System.Convert.ToSingle(args["x"]);
        if (args.Contains("y")) to.y = System.Convert.ToSingle(args["y"]);
        if (args.Contains("z")) to.z = System.Convert.ToSingle(args["z"]);
        tween.m_to = to;
    }

    Vector3 Current()
    {
        if (m_type == "scale")
            return transform.localScale;
        return m_isLocal ? transform.localPosition : transform.position;
    }

    void Apply(Vector3 v)
    {
        if (m_type == "scale")
            transform.localScale = v;
        else if (m_isLocal)
            transform.localPosition = v;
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
        Apply(m_from + (m_to - m_from) * Ease(t));
        if (t < 1f)
            return;

        Apply(m_to);
        enabled = false;
        Destroy(this);
        if (!string.IsNullOrEmpty(m_onComplete) && m_onCompleteTarget != null)
            m_onCompleteTarget.SendMessage(m_onComplete, SendMessageOptions.DontRequireReceiver);
    }

    float Ease(float t)
    {
        switch (m_easeType)
        {
        case EaseType.easeInCubic:
            return t * t * t;
        case EaseType.easeInOutQuart:
            if (t < 0.5f)
                return 8f * t * t * t * t;
            t = t - 1f;
            return 1f - 8f * t * t * t * t;
        case EaseType.spring:
            // overshoots the end and settles back on it
            return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * (1f - t) * (1f - t);
        default:
            return t;
        }
    }
}
