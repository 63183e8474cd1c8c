/*
 * Queues hits during a frame and delivers them in Tick. AddAttack works out critical damage and
 * element shares from the attacker's stats and queues a KAttack. Tick hands each attack to its
 * defender, fires OnHit on the attacker's buffs, and then empties the queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class KAttackManager : KMonoSingletonGeneratable<KAttackManager>
{
    private ulong m_uniqueID = 0;

    private List<KAttack> m_attacks = new List<KAttack>();

    public bool Init()
    {
        return true;
    }

    public void Tick()
    {
        if(m_attacks.Count < 1)
        {
            return;
        }

        for(int i = 0; i < m_attacks.Count; ++i)
        {
            KAttack attack = m_attacks[i];

            // Defenders are looked up by ID at delivery time, so an attack whose defender is gone
            // by then is dropped. The queue is cleared either way.
            KUnit defence = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(attack.m_defenceID);

			if (null != defence)
			{
				defence.SetAttackDirection(attack.m_direction);
				defence.AddApplySequence(attack);

				for (int j = 0; j < attack.m_attackerBuffs.Count; ++j)
				{
					KBuff buff = attack.m_attackerBuffs[j];
					if (null != buff)
					{
						buff.OnHit(defence);
					}
				}
			}
        }

        m_attacks.Clear();
    }        

    public void Clear()
    {
        m_attacks.Clear();
    }

	public void AddAttack(float damage, KUnit offense, KUnit defence, string pathAction, bool  isSkill = false)
	{
		KAttack attack				= new KAttack();
		attack.m_ID					= GetUniqueID();
		attack.m_offenseID			= offense.ID;        
		attack.m_defenceID			= defence.ID;
		attack.m_attackerLevel		= offense.Ablility.m_level;

		// Element shares come from the damage before any critical change.
		attack.m_coldDamage			= KUtil.GetPercentValue(damage, offense.Ablility.m_coldDamage);
		attack.m_fireDamage			= KUtil.GetPercentValue(damage, offense.Ablility.m_fireDamage);
		attack.m_lightningDamage	= KUtil.GetPercentValue(damage, offense.Ablility.m_lightningDamage);
		attack.m_poisonDamage		= KUtil.GetPercentValue(damage, offense.Ablility.m_poisonDamage);

		float chanceValue = UnityEngine.Random.Range(0.0f, 100.0f);
		if (chanceValue < offense.Ablility.m_criticalChance)
		{
			attack.m_critical = true;
			// With the max-damage critical flag, the damage is replaced by the attacker's skill or
			// normal max, and the critical bonus below is computed on that replaced value.
			if (offense.Ablility.m_criticlaMaxDamage)
			{
				if (isSkill)
				{
					damage = offense.Ablility.SkillMaxDamage;
				}
				else
				{
					damage = offense.Ablility.MaxDamage;
				}
			}

			attack.m_damage = damage + KUtil.GetPercentValue(damage, offense.Ablility.m_criticalDamage);
		}
		else
		{
			attack.m_critical	= false;
			attack.m_damage		= damage;
		}

		Vector3 defencePos	= defence.TM.position;
		Vector3 offensePos	= offense.TM.position;
		// y is zeroed on both positions so the direction is horizontal only.
		defencePos.y		= 0.0f;
		offensePos.y		= 0.0f;

		attack.m_direction	= (defencePos - offensePos).normalized;        
		attack.m_pathAction	= pathAction;


		// The buffs are copied into the attack's own list, so later changes to the attacker's buff
		// list do not change which buffs this attack carries.
		List<KBuff> buffs		   = offense.AgentBuff.GetBuffs();
		for (int i = 0; i < buffs.Count; ++i)
		{
			KBuff buff = buffs[i];
			attack.m_attackerBuffs.Add(buff);
		}
        
		m_attacks.Add(attack);
	}

	/// <summary>
	/// Per-instance counter starting at 1; unlike the item IDs, it is not persisted.
	/// </summary>
	private ulong GetUniqueID()
	{
		++m_uniqueID;
		return m_uniqueID;
	}
}
