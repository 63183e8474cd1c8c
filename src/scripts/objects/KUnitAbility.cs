/*
 * Rebuilds a character's KUnitAbility from equipped items and status points. Init runs three steps
 * in fixed order: ClearAbility resets defaults, ApplyItemAbility adds each item's ability plus
 * set-bonus options and then stores the m_save* values, and ApplyStatus derives defense, damage,
 * HP, magic defense and Dizzy from those saved values plus status and item stats. ApplyStatus
 * starts from saved values, so rerunning it does not stack; Equip only updates the slot
 * dictionary, so Init has to follow for stats to change.
 */
using UnityEngine;
using System.Collections.Generic;

public class KCharacterInfo
{
    public KUnitAbility m_ability = new KUnitAbility();
    public TypeDefine.HeroStatus m_status = new TypeDefine.HeroStatus();
    public Dictionary<eITEM_SLOT, KItem> m_equipItems = new Dictionary<eITEM_SLOT, KItem>();

    #region Public
    public void Equip(eITEM_SLOT slot, KItem item)
    {
        // An existing item in the slot is dropped and replaced; nothing is returned.
        KItem tempItem = null;
        if (m_equipItems.TryGetValue(slot, out tempItem))
        {
            m_equipItems.Remove(slot);
        }

        m_equipItems.Add(slot, item);
    }


    public void Init()
    {
        this.ClearAbility();
        this.ApplyItemAbility();
        this.ApplyStatus();
    }

    #endregion
    #region Private Functions
    private void ClearAbility()
    {
        // Size and speeds come from champion data entry 1 whatever this character is; m_size is
        // set again to 1.0 further down.
        var cotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(1);
        m_ability.m_itemSTR = 0f;
        m_ability.m_itemDEX = 0f;
        m_ability.m_itemVIT = 0f;
        m_ability.m_itemINT = 0f;
        m_ability.HP = 0f;
        m_ability.m_regenerationHP = 0f;
        m_ability.Dizzy = 0f;
        m_ability.m_regenerationMP = 1f;
        m_ability.m_skillDamage = 50f;
        m_ability.m_attackMinDamage = 0f;
        m_ability.m_attackMaxDamage = 0f;
        m_ability.m_barrierCount = 0;
        m_ability.m_defense = 0f;
        m_ability.m_size = cotData.m_size;
        m_ability.m_walkSpeed = cotData.m_walkSpeed;
        m_ability.m_runSpeed = cotData.m_runSpeed;
        m_ability.m_baseAttackSpeed = 1.5f;
        m_ability.m_addAttackPercent = 0f;
        m_ability.m_attackSpeed = 1.0f;
        m_ability.m_attackRange = 0.0f;
        // Computed from the attack range just set to 0, so it starts at 0 as well.
        m_ability.m_skillRange = m_ability.m_attackRange * 1.5f;
        m_ability.m_attackRating = 0f;
        m_ability.m_dodgeChance = 0f;
        m_ability.m_criticalChance = 5f;
        m_ability.m_criticalDamage = 50f;
        m_ability.m_expBonus = 0f;
        m_ability.m_goldBonus = 0f;
        m_ability.m_fireDamage = 0f;
        m_ability.m_coldDamage = 0f;
        m_ability.m_lightningDamage = 0f;
        m_ability.m_poisonDamage = 0f;
        m_ability.m_magicDefense = 0f;
        m_ability.m_tenacity = 0f;
        m_ability.m_reduceDamage = 0f;

        m_ability.m_skillSpeed = 4.0f;
        m_ability.m_size = 1.0f;
        m_ability.m_runSpeedRate = 1f;
        m_ability.m_pickupDistance = KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
        m_ability.m_luck = 0;
        m_ability.m_missileBounce = 0f;
        m_ability.m_immuneStun = false;
        m_ability.m_immuneFreez = false;

        m_ability.m_coolTimeHpPotion = 0f;
        m_ability.m_coolTimeMpPotion = 0f;
        // Cleared so set options from an earlier Init are not applied twice.
        m_ability.m_setOptions.Clear();
    }

    private void ApplyItemAbility()
    {
        Dictionary<int, List<KItem>> setItems = new Dictionary<int, List<KItem>>();

        var etrequi = m_equipItems.GetEnumerator();
        while (etrequi.MoveNext())
        {
            KItem equipItem = etrequi.Current.Value;
            equipItem.ApplyAbility(ref m_ability);

            KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(equipItem.m_index);
            // Items with set index 0 belong to no set and are not grouped.
            if (data.m_setIndex != 0)
            {
                List<KItem> list = null;

                if (setItems.TryGetValue(data.m_setIndex, out list))
                {
                    list.Add(equipItem);
                }
                else
                {
                    list = new List<KItem>();
                    list.Add(equipItem);
                    setItems.Add(data.m_setIndex, list);
                }
            }
        }

        // Whenever an item supplies m_weaponDamage, the WEAPON slot must hold a KWeaponItem; the
        // dictionary indexer throws KeyNotFoundException if the slot is empty.
        if (m_ability.m_weaponDamage != 0f)
        {
            KWeaponItem item = (KWeaponItem)m_equipItems[eITEM_SLOT.WEAPON];
            m_ability.m_attackMinDamage += KUtil.GetPercentValue(item.m_baseMin, m_ability.m_weaponDamage);
            m_ability.m_attackMaxDamage += KUtil.GetPercentValue(item.m_baseMax, m_ability.m_weaponDamage);
        }

        var it = setItems.GetEnumerator();
        while (it.MoveNext())
        {
            List<KItem> list = it.Current.Value;
            int equipCount = list.Count;
            if (equipCount > 1)
            {
                var setData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(list[0].m_data.m_setIndex);
                // The k-th nonzero option, counting from 0, needs k+2 pieces: with 3 pieces and
                // options [a, 0, b, c], a needs 2 and b needs 3 so both apply, the zero is skipped
                // without raising the requirement, and c needs 4 so the loop stops.
                int setOptionCount = 2;
                for (int i = 0; i < setData.m_setOptions.Length; ++i)
                {
                    if (equipCount < setOptionCount)
                    {
                        break;
                    }

                    int optionIndex = setData.m_setOptions[i];
                    if (optionIndex == 0)
                    {
                        continue;
                    }

                    KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);
                    KOption option = null;
                    KOptionGenerator.GenerateOption(optionData.m_type, out option);

                    if (option != null)
                    {
                        //기본 옵션 데이터 설정
                        for (int k = 0; k < optionData.m_min.Count; ++k)
                        {
                            float limit = optionData.m_min[k];
                            // Each value slot is filled from m_min, so set bonuses use the option
                            // data's minimum values.
                            option.m_values.Add(limit);
                        }
                        m_ability.m_setOptions.Add(option);
                    }
                    // Counts even when GenerateOption gave null, so a skipped option still uses up
                    // its piece threshold.
                    setOptionCount++;
                }
            }
        }

        for (int i = 0; i < m_ability.m_setOptions.Count; ++i)
        {
            KOption option = m_ability.m_setOptions[i];
            // Set options are applied only after all items and the weapon bonus, each bound to
            // this ability first.
            option.m_ability = m_ability;
            option.ApplyAbility();
        }

        // Snapshot taken after items and set bonuses but before status points; ApplyStatus builds
        // on these.
        m_ability.m_saveMaxHP = m_ability.m_maxHP;
        m_ability.m_saveDefense = m_ability.m_defense;
        m_ability.m_saveCriticalDamage = m_ability.m_criticalDamage;
        m_ability.m_saveMagicDefense = m_ability.m_magicDefense;
    }

    public void ApplyStatus()
    {
        float str = m_status.m_str + m_ability.m_itemSTR;
        float dex = m_status.m_dex + m_ability.m_itemDEX;
        float vit = m_status.m_vit + m_ability.m_itemVIT;
        float inte = m_status.m_int + m_ability.m_itemINT;

        // Example: status STR 10 plus item STR 5 gives 15, adding 300 defense at 20 per point and
        // 15 to both real damage bounds.
        m_ability.m_defense = m_ability.m_saveDefense + (str * DEFINE.STR_PER_DEFENSE);
        m_ability.m_realAttackMinDamage = m_ability.m_attackMinDamage + (str * DEFINE.STR_PER_ATTACK);
        m_ability.m_realAttackMaxDamage = m_ability.m_attackMaxDamage + (str * DEFINE.STR_PER_ATTACK);

        // VIT adds 10 per point to the saved max HP, and the m_addHpPer percentage is then taken
        // of that sum.
        float hp = m_ability.m_saveMaxHP + (vit * DEFINE.VIT_PER_HP);
        m_ability.HP = hp + KUtil.GetPercentValue(hp, m_ability.m_addHpPer);


        m_ability.m_magicDefense = m_ability.m_saveMagicDefense + (inte * DEFINE.INT_PER_RESIST);
        // Dizzy comes from BASE_MP (600) plus its m_addMpPer percentage with no stat involved; INT
        // feeds only magic defense.
        m_ability.Dizzy = DEFINE.BASE_MP + KUtil.GetPercentValue(DEFINE.BASE_MP, m_ability.m_addMpPer);
    }
    #endregion
}
