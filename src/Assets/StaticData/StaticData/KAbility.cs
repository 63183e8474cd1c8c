using UnityEngine;
using System.Collections.Generic;


public class KAbility
{
}

public class KUnitAbility : KAbility
{
    public int   m_level;			// 유닛 레벨       
    public float m_itemSTR;                // 아이템으로 인한 힘의 변화 수치
    public float m_itemDEX;                // 아이템으로 인한 민첩의 변화 수치
    public float m_itemVIT;                // 아이템으로 인한 체력의 변화 수치
    public float m_itemINT;                // 아이템으로 인한 지식의 변화 수치

    //HP
    public float m_maxHP;		// 최고 생명력		
    public float m_saveMaxHP;               // 기본 최대 HP
    public float m_addHpPer;                // 옵션으로 인한 HP%
    public float m_addMpPer;                // 옵션으로 인한 MP%

    public float m_regenerationHP;	// 생명력 재생
    public float m_regenerationMP;	// 마나 재생

    //물리공격력
    public float m_attackMinDamage;		// 공격력(최소)
    public float m_attackMaxDamage;		// 공격력(최대)
    public float m_realAttackMinDamage;		// 변경된 공격력(최소)
    public float m_realAttackMaxDamage;		// 변경된 공격력(최대)
    public float m_weaponDamage;		// 무기 데미지	
    public float m_skillDamage;		// 스킬 데미지
    public int m_barrierCount;              // 배리어 히트 카운트

    //물리방어력
    public float m_saveDefense;             // 기본 방어력
    public float m_defense;		// 방어력				

    //이속
    public float m_walkSpeed;		// 걷기 속도				
    public float m_runSpeed;		// 달리기 속도
    public float m_addAttackPercent;       // 옵션으로 인한 AtkSpd, CastSpd %
    public float m_attackSpeed;          // ( (X/ 40) + 1) / (1 / (0.25 / 값)) 
    public float m_baseAttackSpeed;             // ( (X/ 40) + 1) / (1 / (0.25 / 값))         
    public float m_skillSpeed;            // ((((X/ 40) + 1) / (1 / (0.25 / 값)) = 공격속도/4;

    public float m_maxMP;               // 원래 MP
    public float m_sightDistance;		// 시야 거리			
    public float m_attackRange;		// 사거리				
    public float m_limitRangePer;           // 원거리 스킬 사거리 초월 허용%
    public float m_limitRangeDamagePer;          // 원거리 스킬 사거리 초월시 데미지%
    public float m_skillRange;		// 스킬 적용 사거리		
    public float m_size;			// 객체 크기
    public float m_pickupDistance;	// 아이템 주울 수 있는 거리	
    public float m_attackRating;		// 명중률				
    public float m_dodgeChance;		// 회피율				
    public float m_criticalChance;		// 치명타 발생율				
    public float m_criticalDamage;		// 치명타 데미지		
    public float m_saveCriticalDamage;  //기본 치명타 데미지      

    public float m_expBonus;                // 경험치 올려줌
    public float m_goldBonus;               // 골드 올려줌
    public float m_fireDamage;		// 화염 데미지					
    public float m_coldDamage;		// 냉기 데미지
    public float m_lightningDamage;	// 전기 데미지
    public float m_poisonDamage;		// 독 데미지
    public float m_saveMagicDefense;    // 기본 마법 방어력
    public float m_magicDefense;		// 마법 방어력
    public float m_tenacity;		// 강인함
    public float m_reduceDamage;            // 확률의 데미지 감소 모두
    public float m_luck;			// 행운
    public float m_missileBounce;           // 투사체 공격속도 감소 모두
    public bool m_immuneStun;              // 면역
    public bool m_immuneFreez;              // 얼음 면역
    public bool m_immunePull;               // 물체 끌어당김 면역
    public bool m_criticlaMaxDamage;        // 치명타시 데미지 최대. 스킬 제외

    public float m_onceIncreaseDamage;      // 무조건 다음 데미지 n% 증가

    public float m_potionRecoveryPer;        // 물약효과 %

    public float m_buffAddDamagePer;        // 버프로인한 [보스] 데미지 증가량
    public float m_buffAddDamagePer2;        // 버프로인한 [보스] 데미지 증가량2
    public float m_buffChargeDamagePer;     // 기 모음 축전에 의해 데미지 증가량
    public float m_buffDefReducePer1;       // 버프로인한 [보스] [파멸]방어력 감소량
    public float m_buffDefReducePer2;       // [버프중복] 버프로인한 [보스] [파멸] 방어력 감소량2
    public float m_buffDefIncreasePer1;       // 버프로인한 [보스] [회복] 방어력 증가량
    public float m_buffDefIncreasePer2;       // buff 버프로인한 [보스] [회복] 방어력 증가량2
    public float m_buffAttackSpeed1;        // buff 버프로인한 공격속도
    public float m_buffAttackRange;         // 버프로인하 공격 범위 증가량 <다른 스킬은 %로 측정되지만, 현재 [보스]에 건팬더 퍼펙트 공격사거리는 절대량으로 명시되어있음> <약 3.75m 고정.>
    public float m_debuffAttackSpeed1;      // [보스] 디버프로인한 공격속도 감소량

    public float m_healReduceTime;          // [힐감소]버프 시전시 몇초동안인가.
    public float m_healReduce;              // [힐감소] 데미지 80(h < 80.0) % 받음  ;데미지 80(h > 80.0) % 받음

    public float m_useMpRatio;              // MP 소비량 감소 감소율

    public float m_floorRecovery;           // [지속형 체력 회복] 몇% 회복인가.

    public float m_lastDefensePer;          // 방어력 축소%
    public float m_lastResistPer;           // 방어력 축소%

    public float m_runSpeedRate;           // 이속 증감율
    public float m_HP;
    public float m_MP;

    // 스턴 관련 값
    public float m_stunRate;              // 스턴 해줄 확률 0~100
    public float m_stunTime;               // 스턴시간

    // 얼음 관련 값
    public float m_freezRate;             // 얼릴 확률 0~100
    public float m_freezTime;              // 얼음 시간

    // HP, MP포션 쿨타임
    public float m_coolTimeHpPotion;
    public float m_coolTimeMpPotion;

    public float m_timeScale = 1.0f;

    public bool m_isPackageExp;                // 패키지 경축
    public bool m_isPackageGold;               // 패키지 두축

    public List<KOption> m_setOptions = new List<KOption>();	// 세트옵션


    /// <summary>
    /// Clamps only at the top, so a negative amount can take m_HP below zero.
    /// </summary>
    public void AddHP(float hp)
    {
        m_HP += hp;
        if (m_HP > m_maxHP) m_HP = m_maxHP;
    }
    public void AddMP(float mp)
    {
        m_MP += mp;
        if (m_MP > m_maxMP) m_MP = m_maxMP;
    }
    /// <summary>
    /// Setting HP sets both the current value and the maximum, which refills the unit.
    /// </summary>
    public float HP
    {
        set { m_HP = m_maxHP = value; }
    }

    /// <summary>
    /// Divides by m_maxHP, so a maximum of 0 yields NaN or infinity.
    /// </summary>
    public float HpRate
    {
        get { return m_HP / m_maxHP; }
    }

    /// <summary>
    /// Sets current and maximum MP together.
    /// </summary>
    public float Dizzy
    {
        set { m_MP = m_maxMP = value; }
    }
	
    public int DPS
    {
        get
        {
            // Average hit, times base speed, times a crit factor of chance × damage, times the
            // option bonus. Min 10, max 20, speed 1, crit 20 % at 150 % and option 10 % give 15 ×
            // 1.3 × 1.1 = 21.45, rounded up to 22.
            float dps = (m_realAttackMinDamage + m_realAttackMaxDamage) * 0.5f * m_baseAttackSpeed * (1.0f + (m_criticalChance / 100.0f) * (m_criticalDamage / 100.0f)) * (1.0f + (m_addAttackPercent / 100.0f));
            return Mathf.CeilToInt(dps);
        }
    }
	
    // 버프 적용 전 공격력 (약간의 편차가 있다)
    int RollAttack()
    {
        // Falls back to the base range while the modified maximum is 0. Random.Range with ints
        // excludes the upper bound, hence the +1: min 10 and max 20 give 10 to 20.
        if (m_realAttackMaxDamage == 0)
            return Random.Range((int)m_attackMinDamage, (int)(m_attackMaxDamage + 1));
        return Random.Range((int)m_realAttackMinDamage, (int)(m_realAttackMaxDamage + 1));
    }

    // 버프 적용 전 최대 공격력, 1회 데미지 증가가 있으면 적용하고 소모한다
    int TakeOnceIncreasedMaxDamage()
    {
        // Reading MaxDamage or SkillMaxDamage therefore changes state, and a second read returns
        // the value without the bonus.
        int tmp = (m_realAttackMaxDamage == 0) ? (int)m_attackMaxDamage : (int)m_realAttackMaxDamage;

        if (m_onceIncreaseDamage != 0)
        {
            tmp += KUtil.GetPercentValue(tmp, m_onceIncreaseDamage);
            m_onceIncreaseDamage = 0.0f;
        }

        return tmp;
    }

	public float Attack
    {
        get
        {
            // Each buff applies to the already raised value, so two buffs compound rather than
            // add. The one-time bonus is not used here; KActionJudgeNormal applies it itself.
            int tmp = RollAttack();

            if (m_buffAddDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer);

            if (m_buffAddDamagePer2 != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer2);

            if (m_buffChargeDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffChargeDamagePer);

            return tmp;
        }
    }

    public float MaxDamage
    {
        get
        {
            int tmp = TakeOnceIncreasedMaxDamage();

            if (m_buffAddDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer);

            if (m_buffAddDamagePer2 != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer2);

            if (m_buffChargeDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffChargeDamagePer);

            return tmp;
        }
    }

	public float SkillDamage
    {
        get
        {
            // The skill percentage applies to the rolled attack first, and the buffs then compound
            // on top of it.
            int dmg = KUtil.GetPercentValue(RollAttack(), m_skillDamage);

            if (m_buffAddDamagePer != 0)
                dmg += KUtil.GetPercentValue(dmg, m_buffAddDamagePer);

            if (m_buffAddDamagePer2 != 0)
                dmg += KUtil.GetPercentValue(dmg, m_buffAddDamagePer2);

            if (m_buffChargeDamagePer != 0)
                dmg += KUtil.GetPercentValue(dmg, m_buffChargeDamagePer);

            return dmg;
        }
    }

    public float SkillMaxDamage
    {
        get
        {
            int tmp = KUtil.GetPercentValue(TakeOnceIncreasedMaxDamage(), m_skillDamage);

            if (m_buffAddDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer);

            if (m_buffAddDamagePer2 != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffAddDamagePer2);

            if (m_buffChargeDamagePer != 0)
                tmp += KUtil.GetPercentValue(tmp, m_buffChargeDamagePer);

            return tmp;
        }
    }
    
    public float Defense
    {
        get
        {
            // Every percentage is taken from the base m_defense, so the changes add up instead of
            // compounding, unlike the attack buffs.
            int tmp = (int)m_defense;

            tmp += KUtil.GetPercentValue(m_defense, m_lastDefensePer);	// 최종 방어력(m_lastDefensePer) 방어력 축소 적용
            tmp += KUtil.GetPercentValue(m_defense, m_buffDefIncreasePer1);	// 버프로인한 [보스] 방어력 증가량
            tmp += KUtil.GetPercentValue(m_defense, m_buffDefIncreasePer2);	// 버프로인한 [보스] 방어력 증가량
            tmp -= KUtil.GetPercentValue(m_defense, m_buffDefReducePer1);		// 버프로인한 몬스터 방어력 축소%
            tmp -= KUtil.GetPercentValue(m_defense, m_buffDefReducePer2);		// [버프중복] 버프로인한 몬스터 방어력 축소2%


            if (tmp < 0)  //마이너스는 존재하지 않도록.
                tmp = 0;

            return tmp;
        }
    }

    public float Resist
    {
        get
        {
            int tmp = (int)m_magicDefense;

            tmp += KUtil.GetPercentValue(m_magicDefense, m_lastResistPer);	// 최종 마법 방어력(m_lastResistPer) 마법 방어력 축소 적용

            if (tmp < 0)  //마이너스는 존재하지 않도록.
                tmp = 0;

            return tmp;
        }
    }

    public float AttackRange
    {
        get
        {
            float attackRange = m_attackRange;

            {

                // A positive buff range replaces the base range outright, even when it is smaller:
                // base 5 and buff 3.75 give 3.75.
                if (0.0f < m_buffAttackRange)
                    attackRange = m_buffAttackRange;  //패시브 스킬이 사정거리 늘리기와 버프 이큅이 사정거리를 늘릴 경우  최고 수치를 따르게. (버프는 시간제한 있음)
            }
            return attackRange;
        }
    }

    public float WalkSpeed
    {
        get
        {
            float speed = m_walkSpeed;

            return speed;
        }
    }

	public float RunSpeed
    {
        get
        {
            // m_runSpeedRate multiplies the base speed and defaults to 0, so RunSpeed stays 0
            // until it is set.
            float speed = m_runSpeed * m_runSpeedRate;

            return speed;
        }
    }
    public float RunActionSpeed
    {
        get
        {
            float speed = m_runSpeedRate;   // 0은 정지, 1은 보통
            return speed;
        }
    }
	
	public float AttackActionSpeed
    {
        get
        {
            // Buff and debuff are percentages: speed 1, buff 20 and debuff 10 give 1 × 1.2 × 0.9 =
            // 1.08. A debuff of 100 or more gives 0 or a negative speed.
            float atkbuff = 1.0f + (m_buffAttackSpeed1 * 0.01f);
            float debuff = 1.0f - (m_debuffAttackSpeed1 * 0.01f);

            float speed = m_attackSpeed * atkbuff * debuff;

            return speed;
        }
    }

    public float SkillActionSpeed
    {
        get
        {
            float atkbuff = 1.0f + (m_buffAttackSpeed1 * 0.01f);
            float debuff = 1.0f - (m_debuffAttackSpeed1 * 0.01f);
            // Four times the attack action speed, under the same buff and debuff.
            float speed = 4.0f * m_attackSpeed * atkbuff * debuff;

            return speed;
        }
    }

    public float MpRate
    {
        get
        {
            // Divides by m_maxMP, so a maximum of 0 yields NaN or infinity.
            return m_MP / m_maxMP;
        }
    }
}
