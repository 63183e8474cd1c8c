/*
 * Refills the unit's MP automatically on Tick when MP falls below DEFINE.REQUIRE_WHIRLWIND_MP, as
 * long as the MP potion cooldown is over, the unit still has HP and the game window exists. One
 * item with index 900006 is spent, MP is set to full, the avatar bar and window are refreshed, the
 * cooldown restarts and the use is sent to the network.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBuffAutoMpPotion : KBuff
{
    public KBuffAutoMpPotion()
    {
    }

    public override void Init(KUnit unit, float durationTime, List<float> value)
    {
        m_type = eBUFF_TYPE.AutoMpPotion;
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

        if(m_unit.Ablility.m_coolTimeMpPotion > 0.0f)
        {
            return;
        }

        if (m_unit.Ablility.m_HP <= 0.0f)
        {
            return;
        }

        if (null == KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
        {
            return;
        }

        if (m_unit.Ablility.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP)
        {
            KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900006);
            if (null == item)
            {
                return;
            }

            // The count is lowered first and the item leaves the warehouse at zero, but item.m_ID
            // is still read afterwards for the network message.
            --item.m_count;
            if (item.m_count < 1)
            {
                KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
            }

            // The refill is not a portion: MP jumps straight to m_maxMP however far below the
            // threshold it was.
            m_unit.Ablility.m_MP = m_unit.Ablility.m_maxMP;
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");
            m_unit.Avatar.SetMpbarValue(m_unit.Ablility.MpRate);

            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
            KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMpPotionCount();

            m_unit.Ablility.m_coolTimeMpPotion = DEFINE.COOLTIME_POTION;

            KMonoSingletonGeneratable<KNetwork>.Instance.SND_USE_ITEM(item.m_ID, 900006);
        }        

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
