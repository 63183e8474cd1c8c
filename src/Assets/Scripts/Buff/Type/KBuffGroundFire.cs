/*
 * Leaves a trail of stationary fire zones behind the unit. Tick compares the unit's flattened
 * position with a saved one, and once the unit has moved at least 1.4 units, CreateFire places a
 * zone at the saved spot and advances the saved spot. For the champion from KActorManager this
 * happens only while IsWhirlwind is true; other units drop fire whenever they move that far. Each
 * zone deals KUtil.GetPercentValue of Attack and m_values[0] and lasts 2 seconds. Tick has no
 * duration countdown, so the trail continues as long as Tick is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffGroundFire : KBuff
{
    /// <summary>
    /// Zero means not yet set; Tick fills it from the unit's position on first use.
    /// </summary>
    private Vector3 m_savePosition = Vector3.zero;

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.GroundFire;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (KUtil.IsZero(m_savePosition))
            m_savePosition = m_unit.TM.position;
        
        Vector3 savePos = m_savePosition;
        Vector3 curPos = m_unit.TM.position;

        // Heights are dropped so that only horizontal travel counts toward the 1.4 step.
        savePos.y = 0.0f;
        curPos.y = 0.0f;

        if (m_unit == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion)
        {  // 챔피언은 회오리 스킬이 동작시에만 생성
            if (KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsWhirlwind())
            {
                if (1.4f <= Vector3.Distance(savePos, curPos))
                {
                    CreateFire();
                }
            }
        }
        else
        {
            if (1.4f <= Vector3.Distance(savePos, curPos))
            {
                CreateFire();
            }
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
    }

    private void CreateFire()
    {
        float Damage = KUtil.GetPercentValue(m_unit.Ablility.Attack, m_values[0]);

        // The fire lands where the unit was, then the saved point moves up, so the next zone needs
        // another 1.4 units of travel from here.
        Vector3 pos = m_savePosition;
        m_savePosition = m_unit.TM.position;

        var missile = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMissile(pos, Quaternion.LookRotation(m_unit.TM.forward));
       
        missile.Init();
        missile.Team = m_unit.Team;
        missile.Damage = Damage;
        missile.MasterID = m_unit.ID;
        missile.AttackerLevel = m_unit.Ablility.m_level;
        // Zero speed together with FIXED_POS keeps the zone where it was spawned.
        missile.Speed = 0.0f;
        missile.Duration = 2.0f;
        missile.Radius = 0.5f;
        missile.IgnoreTarget = true;
        missile.Element = eELEMENT.FIRE;
        missile.SetUpdate(eMISSILE_TYPE.FIXED_POS);
        GameObject missileMesh = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/missile/{0}", "mi_ground_fire_0001"));
        KUtil.AttachNodeIdentity(missile.gameObject, missileMesh);
    }
}
