/*
 * Fires an extra straight missile on OnAction. Each call rolls a chance against m_values[0], and
 * on success it launches a missile from just above the unit toward its target or the nearest
 * enemy, carrying m_values[1] percent of Attack as damage. Tick is empty, so this buff never
 * counts its duration down here.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffMissilePiercing : KBuff
{
    public KBuffMissilePiercing()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.MissilePiercing;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
        float rnd = Random.Range(0.0f, 100.0f);
        if (rnd <= m_values[0])
        {
            // m_values[1] is a percent. A value of 150 with an Attack of 200 gives a per of 1.5
            // and a damage of 300.
            float per = m_values[1] * 0.01f;
            float damage = m_unit.Ablility.Attack * per;

            KActor act = m_unit.TagetActor;
            if (null == act)
            {
                act = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey(m_unit);
            }

            Vector3 moveDir = m_unit.TM.position;
            moveDir.y += 0.6f;
            Quaternion rot;
            if(null == act)
            {
                // With no enemy found, the missile goes the way the unit already faces.
                rot = m_unit.TM.rotation;
            }
            else
            {
                Vector3 a = act.TM.position;
                Vector3 b = m_unit.TM.position;
                // Zeroing both heights removes the vertical part of the direction, so the missile
                // flies level.
                a.y = 0.0f;
                b.y = 0.0f;
                Vector3 dir = a - b;
                rot = Quaternion.LookRotation(dir);
            }
            
            KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(moveDir, rot);
            missile.Team = m_unit.Team;
            missile.Damage = damage;
            missile.MasterID = m_unit.ID;
            missile.AttackerLevel = m_unit.Ablility.m_level;
            missile.Speed = 10;
            missile.Duration = 1;
            missile.Radius = 1;
            missile.IgnoreTarget = true;
            missile.SetUpdate(eMISSILE_TYPE.STRAIGHT);

            // The missile's visible model is a separate clone attached under the missile object.
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_sonic_0001"));
            KUtil.AttachNodeIdentity(missile.gameObject, go);
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_sonic_0001");
        }
    }
}
