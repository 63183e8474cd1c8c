/*
 * Uses a potion automatically on Tick once the unit's HP falls below half its maximum, as long as
 * the potion cooldown is over, the unit has HP left and the game window exists. Each use takes one
 * item with index 900004 from the user's warehouse, heals the unit, plays a sound, refreshes the
 * HP displays, restarts the cooldown and sends the use to the network. The buff then counts its
 * duration down unless m_infinity is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffAutoHpPotion : KBuff
{
    public KBuffAutoHpPotion()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.AutoHpPotion;
        base.Init(unit, durationTime, value);
    }

    public override void OnActive()
    {
    }

    public override void Tick()
    {
        if (false == m_active)
        {
            return;
        }

        if (m_unit.Ablility.m_coolTimeHpPotion > 0.0f)
        {
            return;
        }

        if (m_unit.Ablility.m_HP <= 0.0f)
        {
            return;
        }

        if(null == KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
        {
            return;
        }

        // Half of max HP is the trigger. With an m_maxHP of 1000, a unit at 499 HP drinks and one
        // at 500 does not.
        float maxHP = m_unit.Ablility.m_maxHP * 0.5f;
        if (m_unit.Ablility.m_HP < maxHP)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900004);
            if (null == item)
            {
                return;
            }

            --item.m_count;
            if(item.m_count < 1)
            {
                KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
            }

            // The heal size comes from the KActorManager champion's max HP and potion recovery
            // stat, not from m_unit's own, and it is rounded up before it is applied.
            float hp = KUtil.GetPercentValue(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_maxHP, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_potionRecoveryPer);
            m_unit.SetRecoveryHP(Mathf.CeilToInt(hp));
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHpPotionCount();

            m_unit.Ablility.m_coolTimeHpPotion = DEFINE.COOLTIME_POTION;

            KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, 900004);
        }

        // This is reached only when no early return fired, so the duration does not drain during
        // cooldown, while the unit has no HP, without a game window, or when the item is missing.
        if (false == m_infinity)
        {
            m_durationTime -= KTime.deltaTime;
            if (0 >= m_durationTime)
            {
                m_active = false;
            }
        }
    }

    public override void OnDeative()
    {
    }
}
