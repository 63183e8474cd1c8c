/*
 * Builds up barrier charges on the unit over time. Every m_values[1] seconds one charge is added
 * to m_barrierCount, up to m_values[0] charges, and the barrier effect is attached when the count
 * rises from zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffBarrier : KBuff
{
    public KBuffBarrier()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.Barrier;
        base.Init(unit, durationTime, value);
        // Starting the timer at a full interval makes the first Tick grant a charge at once.
        m_accumTime = m_values[1];
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        // At the cap the timer stops advancing and keeps whatever remainder it had.
        if (m_unit.Ablility.m_barrierCount == m_values[0])
            return;

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= m_values[1])
        {
            m_accumTime -= m_values[1];

            if (m_unit.Ablility.m_barrierCount == 0)
            {
                GameObject vfx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(m_unit.Avatar.gameObject, "vfx/kvfx_barrier_0001", "root", Vector3.zero, 1, 1, 0);
                m_unit.AddBuffVFx(m_type, vfx);
            }

            ++m_unit.Ablility.m_barrierCount;
            if (m_unit.Ablility.m_barrierCount > m_values[0])
                m_unit.Ablility.m_barrierCount = (int)m_values[0];
        }
    }

    public override void OnDeative()
    {
    }

    public override void OnAction()
    {
    }
}
