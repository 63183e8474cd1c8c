/*
 * Drops meteors in volleys. Tick adds time to m_accumTime, and once it reaches m_values[0] seconds
 * it calls CreateMeteo every tick. CreateMeteo waits out a random gap of 0.2 to 0.5 seconds in
 * m_meteoTime, then drops one fire missile from 10 units up at a random point within 3 units of
 * the holder. Each meteor deals KUtil.GetPercentValue of Attack and m_values[1]. After five
 * meteors both counters reset and the wait for m_values[0] starts again.
 */
using UnityEngine;
using System.Collections.Generic;

// 유성
public class KBuffMeteo : KBuff 
{
    /// <summary>
    /// Meteors left in the current volley; it returns to 5 when a volley ends.
    /// </summary>
    int m_meteoCount;
    /// <summary>
    /// Seconds until the next meteor in a volley; a value of 0 lets the first one fall at once.
    /// </summary>
    float m_meteoTime;
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Meteo;
        base.Init(unit, durationTime, value);
        m_accumTime = 0;
        m_meteoCount = 5;
        m_meteoTime = 0;
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= m_values[0])
        {
            CreateMeteo();
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
    }

    private void CreateMeteo()
    {
        // This gap timer only runs during a volley, because CreateMeteo is only called then.
        m_meteoTime -= KTime.deltaTime;
        if (m_meteoTime > 0.0f)
            return;

        float Damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[1]);

        Vector3 pos = m_unit.TM.position;
        pos.x = Random.Range(pos.x - 3.0f, pos.x + 3.0f);
        pos.z = Random.Range(pos.z - 3.0f, pos.z + 3.0f);
        pos.y += 10.0f;

        Vector3 forward = m_unit.TM.forward;
        // Forcing y to −5 before normalizing makes a steep dive: a forward of (0, 0, 1) becomes
        // about (0, −0.98, 0.2).
        forward.y = -5;
        forward.Normalize(); 

        var missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(forward));
        
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = Damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = m_unit.Ablility.m_level;
        missile.Speed = 20.0f;
        missile.Duration = 5.0f;
        missile.Radius = 1.0f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.FIRE;
        missile.DestoryVFxName = "vfx/kvfx_explosion_fire_0001";
        missile.SetUpdate(eMISSILE_TYPE.STRAIGHT);
        GameObject missileMesh = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_meteor_001"));
        KUtil.AttachNodeIdentity(missile.gameObject, missileMesh);

        KUtil.SetLayer(missile.gameObject, LayerMask.NameToLayer("UNIT"), true);
        // Unity reports trigger contacts only when a Rigidbody is involved; with gravity off, the
        // missile's own movement sets its path.
        missile.gameObject.AddComponent<Rigidbody>().useGravity = false;
        missile.gameObject.AddComponent<BoxCollider>().isTrigger = true;

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_breath_0001");

        m_meteoTime = Random.Range(0.2f, 0.5f);
        m_meteoCount--;

        // After the fifth meteor the cycle restarts from zero accumulated time.
        if (m_meteoCount == 0)
        {
            m_accumTime = 0.0f;
            m_meteoCount = 5;
        }
    }
}
