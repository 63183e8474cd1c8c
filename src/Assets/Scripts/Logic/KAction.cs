/*
 * Loads a timed action script from an XML text resource and plays it on an actor.
 * KActionSequence.Load turns each child of action/active into a KActionData subclass whose start
 * time is its frame number multiplied by a fixed frame length. KActionController.Tick advances a
 * scaled clock, starts every entry that is due and moves it to an active list. Once nothing is
 * pending or active, a looping sequence refills itself from its finished entries and restarts the
 * clock. An "end" entry stops the controller when the sequence isn't looping or has been
 * cancelled. Init must run before Load, because Load uses the stored actor.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

//==============================================================================

//------------------------------------------------------------------------------
public class KActionAnimation : KActionData
{
    public string m_animationName;
    public bool m_loop;
    public float m_speed;

    /// <summary>
    /// The final rate is the entry's own speed times the sequence speed that the controller copied
    /// in just before this call. For example, speed 1.5 in a sequence playing at 2 gives 3.
    /// </summary>
    public override void OnStart(KActor actor)
    {
        float playSpeed = m_speed;
        playSpeed = playSpeed * m_playSpeed;
        actor.Avatar.SetAnimation(m_animationName, m_loop, playSpeed, 0.08f);
    }
}

//------------------------------------------------------------------------------
public class KActionCamera : KActionData
{
    public float m_distance;
    public override void OnStart(KActor actor)
    {
        // Runs once when the entry becomes due. The default OnFinish returns true, so the entry
        // leaves the active list in the same tick.
        KMonoSingletonGeneratable<KCameraManager>.Instance.SetDistance(m_distance);
    }
}

//------------------------------------------------------------------------------
public class KActionComplete : KActionData
{
    /// <summary>
    /// Starting does nothing. The loader sets m_complete on this entry, and the controller checks
    /// that flag before it would ever start the entry.
    /// </summary>
    public override void OnStart(KActor actor)
    {

    }
}

//------------------------------------------------------------------------------
public class KActionController
{
    /// <summary>
    /// Actor that is passed to every entry's OnStart. It is set by Init.
    /// </summary>
    KActor m_actor;
    KActionSequence m_actionSeq;
    /// <summary>
    /// Holds entries that have started but whose OnFinish has not yet returned true.
    /// </summary>
    List<KActionData> m_activeActions = new List<KActionData>();
    /// <summary>
    /// Holds finished entries of a looping sequence, kept so the next pass can refill the pending
    /// list from them.
    /// </summary>
    List<KActionData> m_loopActions = new List<KActionData>();
    /// <summary>
    /// Seconds of scaled time since the last Load or loop restart. It is compared against each
    /// entry's m_time.
    /// </summary>
    float m_actionAccumTime = 0.0f;
    bool m_cancel = false;
    /// <summary>
    /// Counts completed passes. It is reset only by the index-based Load overload.
    /// </summary>
    int m_loopCount = 0;

    /// <summary>
    /// Tick returns at once while this is false, which freezes the clock and every pending entry.
    /// </summary>
    bool m_play = true;

    public bool Init(KActor actor)
    {
        m_actor = actor;
        return true;
    }

    public void Play()
    {
        m_play = true;
    }

    public void Stop()
    {
        m_play = false;
    }

    /// <summary>
    /// With no sequence, IsActive is false and Tick does nothing until the next Load. Entries that
    /// already started are dropped without further OnFinish polling.
    /// </summary>
    public void Clear()
    {
        m_actionSeq = null;
        m_activeActions.Clear();
        m_loopActions.Clear();
    }

    /// <summary>
    /// Turning off looping stops finished entries from being queued for another pass. m_cancel
    /// makes the next due end entry clear everything.
    /// </summary>
    public void Cancel()
    {
        m_cancel = true;
        if (m_actionSeq != null)
            m_actionSeq.m_loop = false;
    }

    public bool IsContainSeq(string name)
    {
        if (m_actionSeq == null)
            return false;
        // This is a substring test on the resource path. A short name therefore matches any path
        // that contains it.
        return m_actionSeq.m_path.Contains(name);
    }

    public bool IsActive()
    {
        if (m_actionSeq == null)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Builds the resource path from the index and name. For example, index 3 and name "Attack"
    /// give "ActionData/3/3_Attack". Looping sounds from the previous action are removed first.
    /// </summary>
    public void Load(int index, string name, float playSpeed = 1.0f)
    {
        m_actor.RemoveAllSound();

        string path = KString.Format("ActionData/{0}/{1}_{2}", index, index, name);
        Load(path, playSpeed);

        // 액션이 변경될 때 루프 카운터를 초기화
        m_cancel = false;
        m_loopCount = 0;
    }

    /// <summary>
    /// This overload leaves m_cancel and m_loopCount as they were. The speed is set before parsing,
    /// and the clock restarts at zero.
    /// </summary>
    public void Load(string path, float playSpeed)
    {
        Clear();
        m_actionSeq = new KActionSequence();
        m_actionSeq.m_playSpeed = playSpeed;
        m_actionSeq.Load(path);
        m_actionAccumTime = 0f;
    }

    public int GetLoopCount()
    {
        return m_loopCount;
    }

    /// <summary>
    /// Affects later ticks and entries started after the change. Entries already started keep the
    /// speed they were given at their start.
    /// </summary>
    public void SetSequcenceSpeed(float speed)
    {
        if (m_actionSeq == null)
            return;

        m_actionSeq.m_playSpeed = speed;
    }
    
    /// <summary>
    /// The scale multiplies the sequence speed for this tick only.
    /// </summary>
    public void Tick(float scale)
    {
        if (m_play == false)
            return;

        if (m_actionSeq == null)
            return;

        float deltaTime = KTime.deltaTime;
        // For example, a 0.02 s frame at sequence speed 2 and scale 0.5 adds 0.02 s to the clock.
        deltaTime = deltaTime * m_actionSeq.m_playSpeed * scale;
        m_actionAccumTime += deltaTime;

        int count = m_actionSeq.m_datas.Count;
        // Iterates backwards so that RemoveAt(i) does not shift entries that are still unvisited.
        // Entries due in the same tick therefore start in reverse file order.
        for (int i = count - 1; i > -1; i--)
        {
            KActionData data = m_actionSeq.m_datas[i];

            if (m_actionAccumTime < data.m_time)
                continue;

            // When cancelled, the first due end entry clears the controller at once. Pending and
            // active entries are discarded, and UpdateActiveAction is skipped.
            if (m_cancel == true)
            {
                if (data.m_complete == true)
                {
                    Clear();
                    return;
                }
            }
            else
            {
                // In a looping sequence, an end entry is started like any other entry and is
                // queued for the next pass.
                if (data.m_complete == true && m_actionSeq.m_loop == false)
                {
                    Clear();
                    return;
                }
            }

            // Removing the entry from the pending list ensures it starts only once per pass.
            m_actionSeq.m_datas.RemoveAt(i);

            // The path and speed are copied in before OnStart, so judges and missiles can tag
            // their results with the action path and animations can scale by the speed.
            data.m_pathAction = m_actionSeq.m_path;
            data.m_playSpeed = m_actionSeq.m_playSpeed;
            data.OnStart(m_actor);
            m_activeActions.Add(data);
        }

        UpdateActiveAction();
    }

    /// <summary>
    /// Polls OnFinish on started entries and restarts the pass for looping sequences once
    /// everything has played.
    /// </summary>
    private void UpdateActiveAction()
    {
        int count = m_activeActions.Count;
        for (int i = count - 1; i > -1; i--)
        {
            KActionData data = m_activeActions[i];

            if (false == data.OnFinish())
                continue;

            m_activeActions.RemoveAt(i);

            // m_loop is read when an entry finishes, so a Cancel in the middle of a pass stops
            // queuing for entries that finish afterwards.
            if (m_actionSeq.m_loop == true)
            {
                m_loopActions.Add(data);
            }
        }

        // For a non-looping sequence m_loopActions stays empty, so nothing is refilled. The
        // sequence stays loaded until Clear or the next Load.
        if (m_activeActions.Count == 0 && m_actionSeq.m_datas.Count == 0)
        {
            // The refill order is finish order, not file order. Start times still come from each
            // entry's m_time, so only same-tick ordering changes.
            for (int i = 0; i < m_loopActions.Count; i++)
            {
                KActionData data = m_loopActions[i];
                m_actionSeq.m_datas.Add(data);
            }

            m_actionAccumTime = 0.0f;
            ++m_loopCount;
            m_loopActions.Clear();
        }
    }
}

//------------------------------------------------------------------------------
//파일 호는 바이너리에 대한 header
public class KActionHeader
{
    public int m_index;
    public string m_path;
}

//------------------------------------------------------------------------------
public abstract class KActionData
{
    public Dictionary<int, KActionHeader> m_headers;
    public KActor m_actor;
    public string m_pathAction;
    /// <summary>
    /// The sequence speed, copied in by the controller at start. The default of 1 applies until
    /// then.
    /// </summary>
    public float m_playSpeed = 1.0f;
    /// <summary>
    /// True only for entries created from an "end" element.
    /// </summary>
    public bool m_complete = false;
    /// <summary>
    /// Start time in seconds from the beginning of a pass, computed as frame number times
    /// FIXED_FRAME_TIME.
    /// </summary>
    public float m_time;

    public abstract void OnStart(KActor actor);
    /// <summary>
    /// The default returns true, so the entry finishes in the same tick it starts, because the
    /// controller polls right after starting entries.
    /// </summary>
    public virtual bool OnFinish() { return true; }
}

//------------------------------------------------------------------------------
public class KActionSequence
{
    /// <summary>
    /// About 1/30 s, so frame 30 in the script starts roughly 1 second into the pass.
    /// </summary>
    private const float FIXED_FRAME_TIME = 0.033333335f;

    public Dictionary<int, KActionHeader> m_headers = new Dictionary<int, KActionHeader>();
    public List<KActionData> m_datas = new List<KActionData>();
	
	public int m_index;
	public bool m_loop;
	public string m_path;
	public float m_playSpeed = 1.0f;   //재생 속도, 애니메이션 속도와 별개로 동작. 

    /// <summary>
    /// Resources.Load returns null for a missing resource, and the cast gives null for a non-text
    /// asset, so text.text throws in either case. The path is stored after the document parses
    /// successfully.
    /// </summary>
    public void Load(string filePath)
    {
        TextAsset text = Resources.Load(filePath) as TextAsset;

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text.text);

		m_path = filePath;
		
        XmlNodeList action = doc.SelectNodes("action");
        // If the root element is not named action, the list is empty, its indexer returns null and
        // this line throws.
        XmlNode attributeLoop = action[0].Attributes.GetNamedItem("loop");
        m_loop = false;
        // A missing loop attribute means no looping. bool.Parse accepts "true" or "false" in any
        // case and throws on anything else.
        if (attributeLoop != null)
            m_loop = bool.Parse(attributeLoop.Value);

        // Entries from every active block are appended in document order. Element names not listed
        // below are skipped.
        XmlNodeList nodes = doc.SelectNodes("action/active");
        for (int i = 0; i < nodes.Count; i++)
        {
            XmlNode node = nodes[i];

            for (int j = 0; j < node.ChildNodes.Count; ++j)
            {
                XmlNode child = node.ChildNodes[j];

                // Required attributes are read without null checks, so an element missing one
                // throws NullReferenceException. Invariant-culture parsing makes "1.5" read the
                // same on every device locale.
                switch (child.Name)
                {
                    case "ani":
                        KActionAnimation a = new KActionAnimation();
                        a.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        a.m_animationName = child.Attributes.GetNamedItem("name").Value;
                        // Unlike sfx, the loop attribute is required here.
                        a.m_loop = Convert.ToBoolean(child.Attributes.GetNamedItem("loop").Value);
                        a.m_speed = float.Parse(child.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                        m_datas.Add(a);
                        break;
                    case "move":
                        KActionMove m = new KActionMove();
                        m.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        m.m_speed = float.Parse(child.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                        // The duration is given in frames and converted to seconds.
                        m.m_duration = float.Parse(child.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        m_datas.Add(m);
                        break;
                    case "guided":
                        KActionGuided g = new KActionGuided();
                        g.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        // The speed attribute is stored as the rotate speed.
                        g.m_rotateSpeed = float.Parse(child.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                        g.m_duration = float.Parse(child.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        m_datas.Add(g);
                        break;
                    case "judgeNormal":
                        KActionJudgeNormal jn = new KActionJudgeNormal();
                        jn.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        m_datas.Add(jn);
                        break;
                    case "judgeCircle":
                        KActionJudgeCircle jc = new KActionJudgeCircle();
                        jc.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        // Unlike move and guided, the duration is stored as read, with no frame
                        // conversion. A radius of 0 is replaced by the attack range at start.
                        jc.m_durationTime = float.Parse(child.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture);
                        jc.m_radius = float.Parse(child.Attributes.GetNamedItem("radius").Value, CultureInfo.InvariantCulture);
                        // The offset is applied on the actor's right (x), up (y) and forward (z)
                        // axes at start.
                        jc.m_offsetPosition.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                        jc.m_offsetPosition.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                        jc.m_offsetPosition.z = float.Parse(child.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                        //스킬은 체크해서 넣어준다.
                        XmlNode attributeSkill = child.Attributes.GetNamedItem("skill");
                        if (attributeSkill != null)
                        {
                            jc.m_isSkill = bool.Parse(attributeSkill.Value);
                        }
                        else
                        {
                            jc.m_isSkill = false;
                        }

                        m_datas.Add(jc);
                        break;
                    case "vfx":
                        KActionVisualFx v = new KActionVisualFx();
                        v.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        v.m_pathVFx = child.Attributes.GetNamedItem("path").Value;
                        v.m_attachNodeName = child.Attributes.GetNamedItem("node").Value;
                        v.m_offsetPosition.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                        v.m_offsetPosition.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                        v.m_offsetPosition.z = float.Parse(child.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                        v.m_scale = float.Parse(child.Attributes.GetNamedItem("scale").Value, CultureInfo.InvariantCulture);
                        v.m_speed = float.Parse(child.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                        //옵션, auto를 체크해 준다.
                        XmlNode attributeAuto = child.Attributes.GetNamedItem("auto");
                        // Optional. Defaults to false.
                        if (attributeAuto != null)
                            v.m_auto = bool.Parse(attributeAuto.Value);

                        //옵션, duration을 체크한다.(단위 변경)
                        XmlNode attributeDuration = child.Attributes.GetNamedItem("duration");
                        // Optional. It is converted from frames and stays 0 when absent.
                        if (attributeDuration != null)
                            v.m_duration = float.Parse(attributeDuration.Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;

                        //옵션, attach를 체크해 준다.
                        XmlNode attributeAttach = child.Attributes.GetNamedItem("attach");
                        if (attributeAttach != null)
                        {
                            v.m_attach = bool.Parse(attributeAttach.Value);
                        }
                        else
                        {
                            // A missing attach attribute means the effect is attached.
                            v.m_attach = true;
                        }
                        m_datas.Add(v);
                        break;

                    case "sfx":
                        KActionSoundFx s = new KActionSoundFx();
                        s.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        s.m_name = child.Attributes.GetNamedItem("name").Value;
                        //옵션으로 loop를 체크해 준다.
                        XmlNode attribute = child.Attributes.GetNamedItem("loop");
                        // Optional. Defaults to false, which plays the sound once.
                        if (attribute != null)
                            s.m_loop = bool.Parse(attribute.Value);

                        m_datas.Add(s);
                        break;

                    case "missile":
                        KActionMissile mi = new KActionMissile();
                        mi.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        mi.m_name = child.Attributes.GetNamedItem("name").Value;
                        mi.m_speed = float.Parse(child.Attributes.GetNamedItem("speed").Value, CultureInfo.InvariantCulture);
                        mi.m_offsetPosition.x = float.Parse(child.Attributes.GetNamedItem("x").Value, CultureInfo.InvariantCulture);
                        mi.m_offsetPosition.y = float.Parse(child.Attributes.GetNamedItem("y").Value, CultureInfo.InvariantCulture);
                        mi.m_offsetPosition.z = float.Parse(child.Attributes.GetNamedItem("z").Value, CultureInfo.InvariantCulture);
                        // The duration is stored as read, without frame conversion.
                        mi.m_duration = float.Parse(child.Attributes.GetNamedItem("duration").Value, CultureInfo.InvariantCulture);
                        mi.m_destroyVFxName = child.Attributes.GetNamedItem("dvfx").Value;

                        XmlNode genTypeAttribute = child.Attributes.GetNamedItem("element");
                        // Optional. Enum.Parse needs an exact member name and throws
                        // ArgumentException for an unknown one. A missing attribute gives
                        // PHYSICAL.
                        if (genTypeAttribute != null)
                            mi.m_element = (eELEMENT)Enum.Parse(typeof(eELEMENT), genTypeAttribute.Value);
                        else
                            mi.m_element = eELEMENT.PHYSICAL;

                        m_datas.Add(mi);
                        break;

                    case "cam":
                        KActionCamera c = new KActionCamera();
                        c.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        c.m_distance = float.Parse(child.Attributes.GetNamedItem("dist").Value, CultureInfo.InvariantCulture);
                        m_datas.Add(c);
                        break;

                    case "end":
                        KActionComplete e = new KActionComplete();
                        e.m_time = float.Parse(child.Attributes.GetNamedItem("frame").Value, CultureInfo.InvariantCulture) * FIXED_FRAME_TIME;
                        // Only this case sets m_complete. Tick uses it to decide when to clear the
                        // controller.
                        e.m_complete = true;
                        m_datas.Add(e);
                        break;
                }
            }
        }
    }
}

//------------------------------------------------------------------------------
public class KActionGuided : KActionData
{
    public float m_rotateSpeed;
    public float m_duration;

    /// <summary>
    /// Sets the unit moving along its current facing for m_duration seconds. The cast throws if the
    /// actor is not a KUnit.
    /// </summary>
    public override void OnStart(KActor actor)
    {
        //방향만 잡아주고 계속 전진하도록 변경
        KUnit unit = (KUnit)actor;
        unit.SetMoveDirection(unit.TM.forward, m_duration);
    }
}

//------------------------------------------------------------------------------
public class KActionJudge : KActionData
{
    public float m_durationTime;

    public override void OnStart(KActor actor)
    {
    }

    /// <summary>
    /// Finishes immediately, so a judge never stays in the active list.
    /// </summary>
    public override bool OnFinish()
    {
        return true;
    }
}

//------------------------------------------------------------------------------
public class KActionJudgeCircle : KActionJudge
{
    public float m_radius = 1.0f;
    public bool m_isSkill = false;
    public Vector3 m_offsetPosition = Vector3.zero;

    //------------------------------------------------------------------------------
    public override void OnStart(KActor actor)
    {
        KUnit unit = (KUnit)actor;
        Vector3 position = actor.transform.position;
        Vector3 offsetFront = actor.transform.forward * m_offsetPosition.z;
        Vector3 offsetRight = actor.transform.right * m_offsetPosition.x;
        Vector3 offsetUp = actor.transform.up * m_offsetPosition.y;
        position = position + offsetFront + offsetRight + offsetUp;

        // The replacement is written into the field. In a looping sequence the same object is
        // reused, so later passes keep the radius taken on the first start.
        if (m_radius == 0.0f)
            m_radius = unit.Ablility.m_attackRange;

        KJudge judge = KMonoSingletonGeneratable<KJudgeManager>.Instance.CreateJudgeCircle(position, m_radius, m_durationTime);

        judge.MasterID = actor.ID;
        judge.Team = actor.Team;
        // Each read of SkillDamage or Attack rolls a new random value, so every judge gets its own
        // damage.
        if (m_isSkill == true)
        {
            judge.Damage = unit.Ablility.SkillDamage;
            judge.IsSkill = true;
        }
        else
        {
            judge.Damage = unit.Ablility.Attack;
        }
        judge.ActionPath = m_pathAction;

        judge.MissileBounce = unit.Ablility.m_missileBounce;

        unit.OnBuffAction();
    }
}

//------------------------------------------------------------------------------
public class KActionJudgeNormal : KActionJudge
{
    /// <summary>
    /// Hits the current target directly. It does nothing when the actor has no target. Both actors
    /// are cast to KUnit.
    /// </summary>
    public override void OnStart(KActor actor)
    {
        if (null != actor.TagetActor)
        {
            KUnit atker = (KUnit)actor;
            KUnit target = (KUnit)actor.TagetActor;

            // Damage is rolled once here. Any one-time bonus is then added and consumed.
            float tmpDamage = atker.Ablility.Attack;

            if (atker.Ablility.m_onceIncreaseDamage != 0)
            {
                tmpDamage += KUtil.GetPercentValue(tmpDamage, atker.Ablility.m_onceIncreaseDamage);
                // Resetting to 0 makes the bonus apply to this hit only.
                atker.Ablility.m_onceIncreaseDamage = 0;

                KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(atker.TM.position, eBUFF_FONT.ATK_DOWN);
            }
            KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack(tmpDamage, atker, target, m_pathAction);
            atker.OnBuffAction();
        }
    }
}

//------------------------------------------------------------------------------
public class KActionMissile : KActionData
{
    public string m_name;
    public float m_speed;
    public Vector3 m_offsetPosition;
    public float m_duration;
    public string m_destroyVFxName;
    public eELEMENT m_element;

    /// <summary>
    /// Spawns a guided missile from the actor's position plus the offset rotated into the actor's
    /// facing. For example, an actor at the origin turned 90° about Y with offset (0, 1, 2) spawns
    /// it at (2, 1, 0).
    /// </summary>
    public override void OnStart(KActor actor)
    {
        KUnit unit = (KUnit)actor;
        Transform masterTransform = actor.gameObject.transform;
        Vector3 offsetRotate = masterTransform.rotation * m_offsetPosition;
        Vector3 bornPosition = masterTransform.position + offsetRotate;

        KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(bornPosition, masterTransform.rotation);
        missile.TagetActor = actor.TagetActor;
        missile.MasterID = actor.ID;
        missile.Team = actor.Team;
        missile.Speed = m_speed;
        // Damage is rolled at launch, not on impact.
        missile.Damage = unit.Ablility.Attack;
        missile.AttackerLevel = unit.Ablility.m_level;
        missile.ActionPath = m_pathAction;
        missile.Duration = m_duration;
        missile.DestoryVFxName = m_destroyVFxName;
        missile.Element = m_element;

        missile.SetUpdate(eMISSILE_TYPE.GUIDED);

        // The model is cloned from "model/missile/" plus the entry name and attached under the
        // missile object.
        GameObject modelClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", m_name));

        KUtil.AttachNodeIdentity(missile.gameObject, modelClone);
    }
}

//------------------------------------------------------------------------------
public class KActionMove : KActionData
{
    public float m_speed;
    public float m_duration;

    public override void OnStart(KActor actor)
    {
        //방향만 잡아주고 계속 전진하도록 변경
        KUnit unit = (KUnit)actor;
        unit.SetMoveDirection(unit.TM.forward, m_duration);

    }
}

//------------------------------------------------------------------------------
public class KActionSoundFx : KActionData
{
    public string m_name;
    public bool m_loop = false;

    public override void OnStart(KActor actor)
    {
        // Looping sounds are registered on the actor, so the index-based Load removes them through
        // RemoveAllSound at the next action change. One-shot sounds are not tracked.
        if (m_loop == true)
        {
            GameObject sound = KMonoSingletonGeneratable<KSoundManager>.Instance.PlayLoopSoundFx(m_name);
            if (null != sound)
                actor.AddSound(sound);
        }
        else
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx(m_name);
        }
    }
}

//------------------------------------------------------------------------------
public class KActionVisualFx : KActionData
{
    public string m_pathVFx;
    public string m_attachNodeName;
    public bool m_auto = false;
    public float m_duration;
    public Vector3 m_offsetPosition = Vector3.zero;
    public float m_scale = 1.0f;
    public float m_speed = 1.0f;
    public bool m_attach = true;

    public override void OnStart(KActor actor)
    {
        //transform은 기준이 되는 transform을 사용한다. (액터의 루트가 되는 트랜스폼 사용.)
        GameObject vfx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(actor.gameObject, m_pathVFx, m_attachNodeName, m_offsetPosition, m_scale, m_speed, m_duration, m_attach);
        // With auto set, the effect is registered on the unit. This path casts the actor to KUnit.
        if (m_auto == true)
        {
            KUnit unit = (KUnit)actor;
            unit.AddVFx(vfx);
        }
    }
}
