/*
 * Heals the holder by KUtil.GetPercentValue of m_maxHP and m_values[0] once per full second while
 * active and below max HP, and shows a HEAL font. Tick has no duration countdown.
 */
using System.Collections.Generic;

// 재생
public class KBuffRegenHP : KBuff
{
    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.RegenHP;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (!m_active)
            return;

        // At full HP no time builds up, so the next heal needs a full second after HP drops.
        if (m_unit.Ablility.m_HP >= m_unit.Ablility.m_maxHP)
            return;

        m_accumTime += KTime.deltaTime;
        if (m_accumTime >= 1.0f)
        {
            // Subtracting keeps the remainder; for example, 1.3 leaves 0.3.
            m_accumTime--;
            m_unit.SetRecoveryHP(KUtil.GetPercentValue(m_unit.Ablility.m_maxHP, m_values[0]), true);
            KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(m_unit.TM.position, eBUFF_FONT.HEAL);
        }
    }

    public override void OnDeative()
    {
    }
}
