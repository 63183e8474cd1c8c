/*
 * Static helpers that scale stats by level: an enchant bonus, damage left after resist or defense,
 * enemy HP and attack read from KDataManager, and stepped growth. The attack, HP and resist
 * helpers first subtract one from the level so that level 1 adds nothing, then add step bonuses
 * from Balance.
 */
using UnityEngine;

public class KCalculation : MonoBehaviour
{
    
	public static float CalculationEnchantByLevel( float value, int level )
	{
        int enchantLevel = level - 1;
        // Each level above 1 adds 10 percent, rounded up: value 50 at level 3 adds ceil(10),
        // giving 60.
        float percent = 10 * enchantLevel;
        
        float result = value + Mathf.CeilToInt(value * percent * 0.01f);

		return result;
	}

	public static float CalculationElementDamage( float originDamage, float resist, int level )
	{
		// Removes the fraction resist/(resist + level*200), rounded up: damage 100, resist 200,
		// level 1 removes 50 and leaves 50.
		float calcDamage = Mathf.CeilToInt( originDamage * ( resist / (resist + level*200) ) );
		float result = originDamage - calcDamage;

		return Mathf.CeilToInt( result );
	}

	public static float CalculationPhysicalDamage( float originDamage, float defense, int level )
	{
		// Same formula as the elemental case, with defense in place of resist.
		float calcDamage = Mathf.CeilToInt( originDamage * ( defense / ( defense + level*200 ) ) );
		float result = originDamage - calcDamage;

		return Mathf.CeilToInt( result );
	}

	public static float Balance( int level, float hurdleLevel, float herdleperIncrease )
	{
		// Adds the increase once per full hurdle: level 65 with hurdle 30 gives floor(2.17) = 2
		// steps.
		float calcValue = herdleperIncrease * Mathf.FloorToInt( level/hurdleLevel );
		return calcValue;
	}

	public static void GetBalanceATKbyLevel( ref float minDMG, ref float maxDMG, int level, float accumValue )
	{
		level--;

		float prevMinDMG = minDMG;
		float prevMaxDMG = maxDMG;

		minDMG += ( accumValue * level );
		// Level 31 becomes 30, so one 30-step adds 10 and no 50-step applies.
		minDMG += KCalculation.Balance( level, 30, 10 );
		minDMG += KCalculation.Balance( level, 50, 20 );

		maxDMG += ( accumValue * level );
		maxDMG += KCalculation.Balance( level, 30, 20 );
		maxDMG += KCalculation.Balance( level, 50, 40 );
	}

	public static void GetBalanceDEFbyLevel( ref float minDEF, ref float maxDEF, int level, float accumValue )
	{
		level--;

		float prevMinDEF = minDEF;
		float prevMaxDEF = maxDEF;
	}

    public static float GetHpByLevel(int level)
    {
        KEnemyAbilityByLevel data = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel(level);

        float result = data.m_hp;
        return result;
    }

    public static float GetAttackByLevel(int level)
    {
        KEnemyAbilityByLevel data = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel(level);

        float result = data.m_attack;
        return result;
    }

    public static float GetBalanceHPbyLevel( float HP, int level, float accumValue )
	{
		int realLevel = level;
		level--;

		HP += ( level * accumValue );
		// Level 21 becomes 20: two 10-steps and one 20-step add 150.
		HP += Balance( level, 10, 50 );
		HP += Balance( level, 20, 50 );

		return HP;
	}

	public static float GetBalanceResist( int level )
	{
		level--;

		// Dividing the level by itself makes this 10 for any nonzero decremented level.
		float resist = Balance( level, level, 10 );

		return resist;
	}
}
