/*
 * Drives the player's champion unit on top of KUnit. InitAbility rebuilds its stats in a fixed
 * order: ClearAbility resets defaults, ApplyItemAbility adds equipment and set bonuses and
 * snapshots the save fields, and ApplyStatus derives final values from those snapshots. Each Tick
 * follows an optional transform, looks for pickups and counts down potion cooldowns. States are
 * requested through SetNextState and applied by ChangeUpdate, which rebinds the per-state
 * ENTER/UPDATE/EXIT delegates. Coroutines handle the jump-in, the resurrection heal, the
 * auto-skill dash and the portal return, and they share m_groundH and m_castingTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

public class KChampion : KUnit
{
	/// <summary>
	/// Source of level, base status, equipped items and inventory for every stat rebuild; it must
	/// be set before InitAbility runs.
	/// </summary>
	KChampionInfo m_champInfo = null;
	/// <summary>
	/// When non-null, UpdateFollow snaps this unit onto that transform every tick.
	/// </summary>
	Transform m_tmFollow = null;

	/// <summary>
	/// Grows by one for each attack that starts; ATTACK_ENTER uses it modulo 2 to alternate attack
	/// animations.
	/// </summary>
	int m_attackIndex = 0;
	/// <summary>
	/// Last loop count read from the skill action, so SKILL_UPDATE can tell when a new loop begins
	/// and charge MP again.
	/// </summary>
	int m_loopCount = 0;
	/// <summary>
	/// Whirlwind effect created in SKILL_ENTER and destroyed in SKILL_EXIT; the null check keeps it
	/// from being created twice.
	/// </summary>
	GameObject m_goWhirlwind = null;
	/// <summary>
	/// Seconds spent casting the return portal; RETURN_ENTER resets it and CoPortal adds to it.
	/// </summary>
	float m_castingTime = 0.0F;

	/// <summary>
	/// Countdown in seconds before TRACE_UPDATE picks the nearest enemy again; TRACE_ENTER resets
	/// it.
	/// </summary>
	float m_targetChangeTime = 1.0F;

	public KChampionInfo ChampionInfo{
		get { return m_champInfo; }
		set { m_champInfo = value; }
	}

	public override bool Init ()
	{
		base.Init ();

		// A smoothing modifier is added only when none exists, so a modifier already on the object
		// keeps its own settings.
		SimpleSmoothModifier modifier = gameObject.GetComponent<SimpleSmoothModifier>();
		if(null == modifier) {
			modifier = gameObject.AddComponent<SimpleSmoothModifier>();
			modifier.maxSegmentLength = 1.5F;
			modifier.iterations = 4;
			modifier.strength = 0.5F;
		}

		// The champion enters READY straight away, without waiting for a ChangeUpdate pass.
		ChangeUpdateImmediate(eUNIT_STATE.READY);

		return true;
	}

	public override void InitAbility(int index)
	{
		if(null == m_ability ) {
			m_ability = new KUnitAbility();
		}
		// The order below matters: ClearAbility resets to defaults, ApplyItemAbility stacks items
		// onto them and records the save values, and ApplyStatus builds on those save values.
		m_index = index;

		ClearAbility();

		ApplyItemAbility();

		ApplyStatus();
	}

	void ClearAbility()
	{
		// The champion data is looked up with a fixed index; size, walk speed and run speed come
		// from it.
		KChampData champData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( 1 );

		// The level is copied from the champion info, and every other field gets a constant
		// default so that repeated rebuilds never stack bonuses.
		m_ability.m_level = m_champInfo.m_level;

		// ITEM
		m_ability.m_itemSTR = 0;
		m_ability.m_itemDEX = 0;
		m_ability.m_itemVIT = 0;
		m_ability.m_itemINT = 0;


		m_ability.HP = 0;
		// HP
		m_ability.m_regenerationHP = 0.0F;

		// CC
		m_ability.Dizzy = 0.0F;

		// MP

		m_ability.m_regenerationMP = 1.0F;

		// Add Per
		m_ability.m_addHpPer =		0.0F;
		m_ability.m_addMpPer =		0.0F;
		m_ability.m_skillDamage =	50.0f;

		m_ability.m_attackMinDamage = 0.0F;
		m_ability.m_attackMaxDamage = 0.0F;
		m_ability.m_weaponDamage = 0.0F;
		m_ability.m_barrierCount = 0;
		m_ability.m_defense = 0.0F;
		m_ability.m_size = champData.m_size;
		m_ability.m_walkSpeed = champData.m_walkSpeed;
		m_ability.m_runSpeed = champData.m_runSpeed;

		m_ability.m_baseAttackSpeed = 		1.5f;
		m_ability.m_addAttackPercent = 		0.0f;
		m_ability.m_attackSpeed = 			1.0f;

		m_ability.m_attackRange = 0.0F;
		m_ability.m_limitRangePer = 0.0F;
		m_ability.m_limitRangeDamagePer = 0.0F;

		m_ability.m_skillRange = 0.0F;
		m_ability.m_attackRating = 0.0F;
		m_ability.m_dodgeChance = 0.0F;
		m_ability.m_criticalChance = 5.0F;

		m_ability.m_criticalDamage = 50.0F;
		m_ability.m_expBonus = 0;
		m_ability.m_goldBonus = 0;
		m_ability.m_fireDamage = 0.0F;
		m_ability.m_coldDamage = 0.0F;
		m_ability.m_lightningDamage = 0.0F;
		m_ability.m_poisonDamage = 0.0F;

		m_ability.m_magicDefense = 0.0F;
		m_ability.m_tenacity = 0.0F;
		m_ability.m_reduceDamage = 0.0F;
		m_ability.m_skillSpeed = 4.0F;
		m_ability.m_size = 1.0F;

		m_ability.m_runSpeedRate = 1.0F;


		// The pickup radius comes from the global config, and UpdatePickup passes it to the item
		// search.
		m_ability.m_pickupDistance =  KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_pickupDistance;
		m_ability.m_luck = 0;
		m_ability.m_missileBounce = 0.0F;

		m_ability.m_immuneStun = false;
		m_ability.m_immuneFreez = false;
		m_ability.m_immunePull = false;

		m_ability.m_criticlaMaxDamage = false;

		m_ability.m_onceIncreaseDamage = 0.0F;
		m_ability.m_potionRecoveryPer = 30.0F;

		m_ability.m_coolTimeHpPotion = 0.0F;
		m_ability.m_coolTimeMpPotion = 0.0F;

		m_ability.m_buffAddDamagePer = 0.0F;
		m_ability.m_buffAddDamagePer2 = 0.0F;
		m_ability.m_buffChargeDamagePer = 0.0F;

		m_ability.m_buffDefReducePer1 = 0.0F;
		m_ability.m_buffDefReducePer2 = 0.0F;
		m_ability.m_buffDefIncreasePer1 = 0.0F;
		m_ability.m_buffDefIncreasePer2 = 0.0F;
		m_ability.m_buffAttackSpeed1 = 0.0F;
		m_ability.m_buffAttackRange = 0.0F;

		m_ability.m_debuffAttackSpeed1 = 0.0F;

		m_ability.m_healReduceTime = 0.0F;
		m_ability.m_healReduce = 0.0F;
		m_ability.m_useMpRatio = 0.0F;

		m_ability.m_floorRecovery = 10.0F;
		m_ability.m_lastDefensePer = 0.0F;
		m_ability.m_lastResistPer = 0.0F;

		// 패키지
		m_ability.m_isPackageExp = false;
		m_ability.m_isPackageGold = false;


		// 세트효과 지우기
		m_ability.m_setOptions.Clear();

		// All buffs and debuffs are dropped. The automatic potion buffs are then added again, each
		// with a -1.0F duration, when the settings enable them.
		if(null != m_buffAgent) {
			m_buffAgent.ReleaseAllBuff();				// 실제 버프
			m_buffAgent.ReleaseAllDebuff();				// 디버프

			if(KMonoSingletonGeneratable<KSettingManager>.Instance.AutoHpPotion) {
				m_buffAgent.AddBuff( eBUFF_TYPE.AutoHpPotion, this, -1.0F, null, false);
			}

			if(KMonoSingletonGeneratable<KSettingManager>.Instance.AutoMpPotion) {
				m_buffAgent.AddBuff( eBUFF_TYPE.AutoMpPotion, this, -1.0F, null, false);
			}
		}

		RemoveAllBuffVFx();
	}



	/// <summary>
	/// Applies each equipped item to m_ability and groups set items by set index. It then adds
	/// weapon-percent damage and the set options, and finally snapshots the values that ApplyStatus
	/// uses as its base.
	/// </summary>
	void ApplyItemAbility()
	{
		// key :  KItemSetData.m_index   value: 세트에 해당하는 장비리스트
		Dictionary<int, List<KItem>> setEquipList = new Dictionary<int, List<KItem>>();
		foreach( KeyValuePair<eITEM_SLOT, KItem> kv in m_champInfo.m_equipItems ) {

			KItem item = kv.Value;
			KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( item.m_index );
			// Each item is refreshed from its data table before it contributes stats.
			item.InitItem(itemData);

			item.ApplyAbility(ref m_ability);
			item.ApplyAbilityEx(this);

			// 세트 장비는 세트별로 모은다.
			if(itemData.m_setIndex != 0) {
				List<KItem> lstItem = null;
				if(setEquipList.TryGetValue( itemData.m_setIndex, out lstItem )) {					
					lstItem.Add(item);
					continue;
				}

				lstItem = new List<KItem>();
				lstItem.Add(item);
				setEquipList.Add( itemData.m_setIndex, lstItem );
			}

		}

		// A nonzero weapon damage percent assumes that a KWeaponItem is equipped, because the cast
		// below needs one. The percent is applied to the weapon's base min and max.
		if(m_ability.m_weaponDamage != 0) {
			KWeaponItem weapon = (KWeaponItem)m_champInfo.GetEquipWeaponItem();

			m_ability.m_attackMinDamage += KUtil.GetPercentValue( weapon.m_baseMin, m_ability.m_weaponDamage );
			m_ability.m_attackMaxDamage += KUtil.GetPercentValue( weapon.m_baseMax, m_ability.m_weaponDamage );
		}


		foreach( KeyValuePair<int, List<KItem>> kv in setEquipList ) {
			List<KItem> lstItem = kv.Value;

			int setItemCount = lstItem.Count;
			// A single piece of a set grants nothing, so only sets with two or more equipped
			// pieces are considered.
			if(setItemCount <= 1) {
				continue;
			}

			// 세트에 부합하는 옵션 셋팅하기.
			KItemSetData setData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(lstItem[0].m_data.m_setIndex);

			// With n pieces of a set, options 0 through n-2 are granted. For example, 3 pieces
			// grant m_setOptions[0] and [1]. An option index of 0 means that slot has no option.
			for(int i = 0; i < setItemCount-1; ++i) {
				int optionIndex = setData.m_setOptions[i];
				if(optionIndex == 0) {
					continue;
				}

				KOptionData opData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(optionIndex);

				KOption op = null;
				KOptionGenerator.GenerateOption(opData.m_type, out op);

				if(null != op) {
					// Each option takes its values from the option data's m_min list, in order.
					for(int j = 0; j < opData.m_min.Count; ++j) {
						float value = opData.m_min[j];
						op.m_values.Add(value);
					}

					m_ability.m_setOptions.Add(op);
				}
			}
		}

		// The options are applied in two passes. The first pass binds each option to m_ability and
		// applies it to the stats. The second pass applies it to this unit.
		for(int i = 0; i < m_ability.m_setOptions.Count; ++i) {
			KOption op = m_ability.m_setOptions[i];
			op.m_ability = m_ability;

			op.ApplyAbility();
		}

		for(int i = 0; i < m_ability.m_setOptions.Count; ++i) {
			KOption op = m_ability.m_setOptions[i];
			op.ApplyAbility(this);
		}

		// These snapshots include items and set options. ApplyStatus always starts from them, so
		// calling it again recomputes the values instead of adding status bonuses twice.
		m_ability.m_saveMaxHP = m_ability.m_maxHP;
		m_ability.m_saveDefense = m_ability.m_defense;
		m_ability.m_saveCriticalDamage = m_ability.m_criticalDamage;
		m_ability.m_saveMagicDefense = m_ability.m_magicDefense;
	}

	public void ApplyStatus()
	{
		// Each attribute is the champion's base status plus the item bonus, for example base STR
		// plus m_itemSTR.
		float str = ChampionInfo.m_status.m_str + m_ability.m_itemSTR;
		float dex = ChampionInfo.m_status.m_dex + m_ability.m_itemDEX;
		float vit = ChampionInfo.m_status.m_vit + m_ability.m_itemVIT;
		float inta = ChampionInfo.m_status.m_int + m_ability.m_itemINT;

		// 물리 방어력
		m_ability.m_defense = m_ability.m_saveDefense + str * DEFINE.STR_PER_DEFENSE;


		// The same STR bonus is added to both the minimum and the maximum attack, so the width of
		// the damage range stays the same.
		m_ability.m_realAttackMinDamage = m_ability.m_attackMinDamage + str * DEFINE.STR_PER_ATTACK;
		m_ability.m_realAttackMaxDamage = m_ability.m_attackMaxDamage + str * DEFINE.STR_PER_ATTACK;

		float maxHp = m_ability.m_saveMaxHP + vit * DEFINE.VIT_PER_HP;
		m_ability.HP = maxHp + KUtil.GetPercentValue(maxHp, m_ability.m_addHpPer);

		// 마법 방어력
		m_ability.m_magicDefense = m_ability.m_saveMagicDefense + inta * DEFINE.INT_PER_RESIST;


		// MP
		m_ability.Dizzy = DEFINE.BASE_MP + KUtil.GetPercentValue(DEFINE.BASE_MP, m_ability.m_addMpPer);

		// Package flags are read fresh each time, so a purchase becomes active on the next
		// ApplyStatus call.
		m_ability.m_isPackageExp = KMonoSingletonGeneratable<KPackageManager>.Instance.IsExpBuff();
		m_ability.m_isPackageGold = KMonoSingletonGeneratable<KPackageManager>.Instance.IsGoldBuff();
	}

	public override void Reset()
	{
		// Refills HP and MP to their maximums and refreshes the avatar bars. The game window is
		// refreshed only if it exists.
		m_ability.m_HP = m_ability.m_maxHP;
		m_ability.m_MP = m_ability.m_maxMP;

		Avatar.SetHpbarValue( m_ability.HpRate );
		Avatar.SetMpbarValue( m_ability.MpRate );

		if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) {
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
		}
	}

	public void SetFollow(Transform tm)
	{
		m_tmFollow = tm;
	}

	void UpdateFollow()
	{
		if(null == m_tmFollow) {
			return;
		}

		// Only the position is copied; the rotation stays under this unit's control.
		TM.position = m_tmFollow.position;
	}

	public override void Tick()
	{
		base.Tick ();

		// Following runs after base.Tick, so the snapped position is the final position for the
		// frame.
		UpdateFollow();

		// 줍기
		UpdatePickup();

		UpdateCoolTime();
	}

	public override void ChangeUpdate()
	{
		// Does nothing unless SetNextState has requested a different state.
		if(m_nextState == m_currentState) {
			return;
		}

		// EXIT
		m_currentState = m_nextState;
		DoFsmExit();

		// Change State
		DoFsmEnter = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("ENTER", this, Ktl.DoNothing, m_currentState);
		DoFsmUpdate = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("UPDATE", this, Ktl.DoNothing, m_currentState);
		DoFsmExit = Ktl.ConfigureDelegate<System.Action, KUnit, eUNIT_STATE>("EXIT", this, Ktl.DoNothing, m_currentState);

		DoFsmEnter();
	}

	public bool IsPossibleControl()
	{
		// Player control is refused in the disabling states and whenever the unit's tick scale is
		// zero or negative.
		if(m_currentState == eUNIT_STATE.STUN || m_currentState == eUNIT_STATE.GROGGY ||
		   m_currentState == eUNIT_STATE.FREEZE ||
		   m_currentState == eUNIT_STATE.DIE || m_currentState == eUNIT_STATE.RESURRECTION) {

			return false;
		}

		if(m_tickScale <= 0.0F) {
			return false;
		}

		return true;
	}

	public void Restore()
	{
		// Refills MP only and updates the window and the MP bar. Unlike Reset, it does not check
		// the game window for null.
		m_ability.m_MP = m_ability.m_maxMP;

		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
		m_avatar.SetMpbarValue( m_ability.MpRate );
	}

	protected override void UpdateRegeneration()
	{
		// No regeneration happens while the unit is dead, stunned or casting the return portal.
		if(m_currentState == eUNIT_STATE.DIE || m_currentState == eUNIT_STATE.STUN || m_currentState == eUNIT_STATE.RETURN) {		
			return;
		}

		if(null == m_ability) {
			return;
		}

		// HP regenerates only while the unit is alive and below maximum. Each full 5 seconds adds
		// m_regenerationHP, and the overshoot is kept. For example, an accumulated 5.02 applies
		// one tick and carries 0.02. The result is clamped to the maximum.
		if(0 < m_ability.m_regenerationHP && 0 < m_ability.m_HP && m_ability.m_HP < m_ability.m_maxHP) {
			m_regenerationHpTime += KTime.deltaTime;
			if(5.0F <= m_regenerationHpTime) {
				m_regenerationHpTime -= 5.0F;
				m_ability.m_HP += m_ability.m_regenerationHP;
				if(m_ability.m_HP >= m_ability.m_maxHP) {
					m_ability.m_HP = m_ability.m_maxHP;
				}

				m_avatar.SetHpbarValue( m_ability.HpRate );
				KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
			}
		}

		// MP regeneration pauses during the whirlwind (SKILL state). With the default rate of 1.0
		// from ClearAbility, it restores 1 MP every 5 seconds.
		if(0 < m_ability.m_regenerationMP && false == IsWhirlwind() && m_ability.m_MP < m_ability.m_maxMP) {
			m_regenerationMpTime += KTime.deltaTime;
			if(5.0F <= m_regenerationMpTime) {
				m_regenerationMpTime -= 5.0F;
				m_ability.m_MP += m_ability.m_regenerationMP;
				if(m_ability.m_MP >= m_ability.m_maxMP) {
					m_ability.m_MP = m_ability.m_maxMP;
				}

				m_avatar.SetMpbarValue( m_ability.MpRate );
				KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
			}
		}
	}

	public bool IsWhirlwind()
	{
		// The whirlwind is treated as active exactly while the unit is in the SKILL state.
		if(m_currentState == eUNIT_STATE.SKILL) {
			return true;
		}

		return false;
	}

	public override void SetRecoveryHP( float heal, bool useVFX=true  )
	{
		base.SetRecoveryHP( heal, useVFX );

		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
	}


	public override float SetDamage( eELEMENT element, float damage, int attackerID, int level, bool critical )
	{
		// A hit is resolved in this order: the hit-possible check, then dodge, then barrier, and
		// only then the base damage.
		if(false == IsPossibleHit()) {
			return 0.0F;
		}

		// The roll is uniform in 0 to 100 and compared with <=. With m_dodgeChance at 25, about a
		// quarter of hits show DODGE and deal nothing.
		float dodgeRand = Random.Range(0.0F, 100.0F);
		if(dodgeRand <= m_ability.m_dodgeChance) {
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(TM.position, eBUFF_FONT.DODGE);
			return 0.0F;
		}

		// 배리어 확인.
		if(m_ability.m_barrierCount > 0) {
			// Each barrier charge absorbs one whole hit. For example, with 2 charges the next two
			// hits are blocked, and the second of them also removes the barrier effect.
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_barrier_0001");
			--m_ability.m_barrierCount;
			if(0 == m_ability.m_barrierCount) {
				RemoveBuffVFx(eBUFF_TYPE.Barrier);
			}

			return 0.0F;
		}

		// 방어력따라 조금 감소시킨. 뎀  리턴
		float rDamage = base.SetDamage( element, damage, attackerID, level, critical );


		KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( KString.Format("투루뎀 = {0}, 감소뎀{1}", damage, damage-rDamage ) );


		// HP 깍임.
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();

		// DIE
		if(m_ability.m_HP <= 0) {
			// At 0 HP or below, death is requested and the optional DoDie callback runs. A
			// surviving hit during RETURN cancels the portal cast by going to STAND.
			SetNextState( eUNIT_STATE.DIE );
			if(null != DoDie) {
				DoDie();
			}
		} else if(m_currentState == eUNIT_STATE.RETURN) {
			SetNextState( eUNIT_STATE.STAND );
		}

		// This override returns 0.0F on every path, whatever damage was applied.
		return 0.0F;
	}

	void UpdateCoolTime()
	{
		// Each cooldown counts down to exactly 0. The window receives the remaining fraction of
		// DEFINE.COOLTIME_POTION, and 0 on the last frame.
		if(m_ability.m_coolTimeHpPotion > 0) {
			m_ability.m_coolTimeHpPotion -= KTime.deltaTime;
			if(m_ability.m_coolTimeHpPotion <= 0) {
				m_ability.m_coolTimeHpPotion = 0;
			}

			if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) {
				KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetCoolTimeHpPotion( m_ability.m_coolTimeHpPotion / DEFINE.COOLTIME_POTION );
			}
		}

		if(m_ability.m_coolTimeMpPotion > 0) {
			m_ability.m_coolTimeMpPotion -= KTime.deltaTime;
			if(m_ability.m_coolTimeMpPotion <= 0) {
				m_ability.m_coolTimeMpPotion = 0;
			}

			if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) {
				KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetCoolTimeMpPotion( m_ability.m_coolTimeMpPotion / DEFINE.COOLTIME_POTION );
			}
		}
	}


	public override void UpdatePickup()
	{
		if(IsDie()) {
			return;
		}

		// Money is searched for every tick. Items are searched for only when the inventory allows
		// pickup, and the number of free bag slots is passed as a limit.
		KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupMoney(this);
		if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem()) {
			int remainCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetBagSlotRemainCount();
			KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupItem(this, m_ability.m_pickupDistance, remainCount);
		}
	}

	public override void SetNextState(eUNIT_STATE state)
	{
		// Only records the request; ChangeUpdate applies it. The last request accepted before
		// ChangeUpdate wins.
		if(m_currentState == state) {
			return;
		}

		// GROGGY and FREEZE are ignored when the unit is dead or already has death pending, so a
		// stun cannot replace DIE.
		if(state == eUNIT_STATE.GROGGY || state == eUNIT_STATE.FREEZE) {
			if(m_currentState == eUNIT_STATE.DIE || m_nextState == eUNIT_STATE.DIE) {			
				return;
			}
		}

		m_nextState = state;
		// Every accepted request removes all unit effects.
		RemoveAllVFx();
	}


	#region ########## BATTLE PROCESS ##########

	protected override void WAIT_ENTER()
	{
		m_actionCtrl.Load( m_index, "stand", 1.0F);
		Avatar.gameObject.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
		m_shadow.gameObject.SetActive(true);
	}

	protected override void WAIT_UPDATE()
	{

	}
	
	protected override void WAIT_EXIT()
	{
	}



	protected void GO_ENTER()
	{
		Avatar.SetAnimation("jump", true, 1.0F, 0.08F, false);
		Avatar.SetVisibleWeapon(false);

		// Jump-in: the shadow is hidden, and the landing height is set 4 units below the current
		// height.
		Shadow.gameObject.SetActive(false);

		m_groundH = TM.position.y - 4.0F;

		// The actor manager's champion stops following any transform, so UpdateFollow will not
		// undo the jump.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetFollow(null);

		StartCoroutine(CoGo());
	}

	float m_groundH = 0.0F;
	IEnumerator CoGo()
	{
		float accumTime = 0.0F;

		// Vertical speed per frame is v = 0.12 - 0.2*t. It is added each frame without deltaTime
		// scaling and peaks at t = 0.6 s. Forward motion is 2 units per second. The jump ends at
		// m_groundH.
		while(TM.position.y > m_groundH) {
			accumTime += KTime.deltaTime;

			Vector3 pos = TM.position;

			float g = 0.2F;
			float v0 = 0.12F;

			float v = v0 - (g * accumTime);
			pos.y += v;

			if(pos.y <= m_groundH) {
				pos.y = m_groundH;
				accumTime = 0.0F;
			}

			Vector3 dir = TM.forward * 2.0F * KTime.deltaTime;
			TM.position = pos + dir;

			yield return null;
		}
	}








	protected override void GEN_ENTER()
	{
		// Resurrection start: bars are hidden while the avatar tweens to the unit's position over
		// 1 second. iTween then calls RecoveryHpMp on this object.
		Avatar.SetVisibleHpBar(false);
		Avatar.SetVisibelMpBar(false);

		float recoveryTime = 1.0F;
		iTween.MoveTo(Avatar.gameObject, iTween.Hash("position", TM.position, "time", recoveryTime, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "RecoveryHpMp", "oncompletetarget", this.gameObject));

		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_resurrection_0001", string.Empty, TM.position, 1.0F, 1.0F, 0.0F, true );
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_resurrection_0001" );
	}

	protected override void GEN_UPDATE()
	{

	}

	protected override void GEN_EXIT()
	{
		Avatar.SetVisibleHpBar(true);
		Avatar.SetVisibelMpBar(true);

		Avatar.SetHpbarValue( Ablility.HpRate );
		Avatar.SetMpbarValue( Ablility.MpRate );
	}

	public void RecoveryHpMp()
	{
		StartCoroutine("CoGen");
	}

	IEnumerator CoGen()
	{
		// One second after the tween, the unit requests STAND and waits two frames before healing.
		yield return new WaitForSeconds(1.0F);

		SetNextState( eUNIT_STATE.STAND );

		yield return null;
		yield return null;
		
		
		// HP REG
		if(m_ability.m_maxHP > m_ability.m_HP)
		{

			// The heal is the KUtil.GetPercentValue of max HP with 10, rounded up. A
			// m_floorRecovery above the default of 10 heals to full instead.
			float heal = KUtil.GetPercentValue(m_ability.m_maxHP, 10);

			if(m_ability.m_floorRecovery > 10)
				heal = m_ability.m_maxHP;

			SetRecoveryHP(Mathf.CeilToInt(heal));

			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");

		}

		yield return null;
		yield return null;
		


		// MP REG
		if(m_ability.m_maxMP > m_ability.m_MP)
		{
			// MP follows the same rule as HP: the percent value of max MP with 10, or full MP when
			// m_floorRecovery is above 10.
			float mana = KUtil.GetPercentValue(m_ability.m_maxMP, 10);

			if(m_ability.m_floorRecovery > 10)
				mana = m_ability.m_maxMP;

			SetRecoveryMP(Mathf.CeilToInt(mana));
			
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_potion_0001");
		}


	}











	protected override void READY_ENTER()
	{
		m_actionCtrl.Load( m_index, "stand", 1.0F);
		// While READY, the avatar is lifted 50 units locally and the shadow is hidden. STAND and
		// WAIT put it back at the origin.
		Avatar.gameObject.transform.localPosition = new Vector3(0.0F, 50.0F, 0.0F);
		Shadow.gameObject.SetActive(false);
	}

	protected override void READY_UPDATE()
	{
		
	}
	
	IEnumerator CoReady()
	{
		yield return new WaitForSeconds(1.0F);
		
		SetNextState( eUNIT_STATE.STAND );
		
	}



	protected override void STAND_ENTER()
	{
		m_actionCtrl.Load( m_index, "stand", 1.0F);
		Avatar.gameObject.transform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
		m_shadow.gameObject.SetActive(true);
		AgentBuff.Active = true;
	}
	protected override void STAND_UPDATE()
	{
		// Automatic decisions run only when auto action is on; otherwise STAND is left to other
		// code.
		if(false == m_autoAction)
		{
			return;
		}


		// 공격 가능 ?
		if(IsAliveTarget()) {

			if(IsInsideSkillRange()) {

				// With auto skill on and the target in skill range, SKILL needs at least 1 MP.
				// Otherwise ATTACK is requested without checking attack range or IsPossibleAttack.
				if(m_autoSkill) {
					// MP 가 0 일 때는 기술 레이지 공격하게끔.
					if(m_ability.m_MP >= 1) {
						SetNextState( eUNIT_STATE.SKILL );
					}
					else {
						SetNextState( eUNIT_STATE.ATTACK );
					}

				} else {

					if(IsInsideAttackRange()) {
						if(IsPossibleAttack()) {
							SetNextState( eUNIT_STATE.ATTACK );
						}
					} else {
						SetNextState( eUNIT_STATE.TRACE );
					}
				}

			} else if(IsInsideAttackRange()) {
				if(IsPossibleAttack()) {
					SetNextState( eUNIT_STATE.ATTACK );
				}
			} else {
				SetNextState( eUNIT_STATE.TRACE );
			}			
		}
		// TARGET 없니 ?
		else {
			// With no live target, the nearest enemy is chosen. If none exists, the unit patrols
			// to a nonzero m_endPos or else waits.
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
			if(IsAliveTarget()) {
				SetNextState( eUNIT_STATE.TRACE );

			} else {
				if(false == KUtil.IsZero(m_endPos)) {
					SetNextState( eUNIT_STATE.PATROL );

				} else {
					SetNextState( eUNIT_STATE.WAIT );		
				}
			}
		}
	}

	protected override void TRACE_ENTER()
	{
		m_actionCtrl.Load( m_index, "run", Ablility.RunActionSpeed);
		
		m_pathFinder.SetSpeed( Ablility.RunSpeed );

		// TRACE needs a live m_targetActor, which every caller in this class checks first.
		m_pathFinder.SetMoveTarget(m_targetActor.transform);

		m_targetChangeTime = 1.0F;
	}

	protected override void TRACE_UPDATE()
	{
		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);


		// 적 없으면 대기한다.
		if(false == IsAliveTarget()) {
			SetNextState( eUNIT_STATE.STAND );
			return;
		}

		// TRACER
		m_pathFinder.Tick();

		// 경로 계산.
		if(IsInsideSkillRange() ) {


			if(m_autoSkill) {
				// MP 가 0 일 때는 기술 레이지 공격하게끔.
				if(m_ability.m_MP >= 1) {
					SetNextState( eUNIT_STATE.SKILL );
				}
				else {
					SetNextState( eUNIT_STATE.ATTACK );
				}

			} else {
				// 공격 상태로.
				if(IsInsideAttackRange()) {
					SetNextState( eUNIT_STATE.ATTACK );
					return;
				}
			}

		} else if( IsInsideAttackRange() ) {
			// 공격 상태로.
			SetNextState( eUNIT_STATE.ATTACK );
			return;
		}

		// Once per second, the nearest enemy is chosen again, so the unit can switch to a closer
		// target while chasing.
		m_targetChangeTime -= KTime.deltaTime;
		if(m_targetChangeTime <= 0.0F ) {
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
			m_pathFinder.SetMoveTarget(m_targetActor.transform);
			m_targetChangeTime = 1.0F;
		}
		
		// Run speed is reapplied every frame, so speed changes take effect in the middle of a
		// chase.
		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed( Ablility.RunSpeed );
	}



	
	protected override void PARKOUR_ENTER()
	{
		m_actionCtrl.Load( m_index, "stand", 1.0F);

		// Moves the map to its next zone and patrols toward that zone's end gate. Without a zone,
		// the unit stays in PARKOUR.
		KMonoSingletonGeneratable<KMapManager>.Instance.Next();
		KAgentZone zone = KMonoSingletonGeneratable<KMapManager>.Instance.GetCurrentAgentZone();

		if(null != zone) {
			GameObject goGate = zone.GetEndGate();
			SetEndPosition(goGate.transform.position);

			SetNextState( eUNIT_STATE.PATROL );
		}
	}
	
	protected override void PARKOUR_UPDATE()
	{
		
	}
	
	protected override void PARKOUR_EXIT()
	{
		
	}




	protected override void SUCCESS_ENTER()
	{
		Avatar.SetVisibleHpBar(false);
		Avatar.SetVisibelMpBar(false);
		
		m_pathFinder.Stop();
		m_actionCtrl.Load( m_index, "success", 1.0F);

	}
	protected override void SUCCESS_UPDATE()
	{
	}

	protected override void SUCCESS_EXIT()
	{
	}




	protected override void PATROL_ENTER()
	{
		m_actionCtrl.Load( m_index, "run", Ablility.RunActionSpeed);
		
		m_pathFinder.SetSpeed( Ablility.RunSpeed );
		m_pathFinder.SetMove(m_endPos);
	}
	protected override void PATROL_UPDATE()
	{
		m_pathFinder.Tick();

		// Reaching within 0.5 of the destination ends the run with SUCCESS. Until then, a live
		// enemy found on any frame interrupts the patrol with TRACE.
		if(m_pathFinder.IsReachedByDistance(0.5F)) {
			SetNextState( eUNIT_STATE.SUCCESS );
		} else {
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );
			if(IsAliveTarget()) {
				SetNextState( eUNIT_STATE.TRACE );

			} 
		}

		m_actionCtrl.SetSequcenceSpeed(Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed( Ablility.RunSpeed );
	}



	// ATTACK
	protected override void ATTACK_ENTER()
	{
		// TARGET HAS DIED
		if(false == IsAliveTarget()) {
			// If the target died before the attack, nothing is loaded, and ATTACK_UPDATE then
			// returns to STAND.
			return;
		}


		// Attack animations alternate: index 0 gives attack_0, 1 gives attack_1 and 2 gives
		// attack_0 again.
		int index = m_attackIndex % 2;

		m_actionCtrl.Load( m_index, KString.Format("attack_{0}", index), Ablility.AttackActionSpeed);
		// The delay is the inverse of the action speed. For example, a speed of 2 gives a 0.5
		// second delay.
		m_attackDelayTime = 1.0F / Ablility.AttackActionSpeed;
		
		gameObject.transform.rotation = KUtil.GetRotationY( m_targetActor.transform.position, gameObject.transform.position );

		++m_attackIndex;
	}
	
	protected override void ATTACK_UPDATE()
	{
		if(false == m_actionCtrl.IsActive()) {
			SetNextState( eUNIT_STATE.STAND);
		} else if(false == m_actionCtrl.IsContainSeq("attack")) {
			SetNextState( eUNIT_STATE.STAND);
		}
	}

	/// <summary>
	/// Handle of the running CoAutoSkill. A non-null value means an automatic dash is in progress.
	/// </summary>
	Coroutine m_coroutine = null;

	public void CancelSkill()
	{
		// 이미 시작되서 시간으로 끝낸상태인지 체크한다.
		if(null != m_coroutine) {
			// An automatic dash, once started, finishes on its timer and cannot be cancelled from
			// here.
			return;
		}

		m_actionCtrl.Cancel();

		m_skillMoveDirection = Vector3.zero;
	}

	public void CancelAutoSkill()
	{
		m_coroutine = null;

		StopCoroutine("CoAutoSkill");
		m_skillMoveDirection = Vector3.zero;
	}

	// SKILL
	protected override void SKILL_ENTER()
	{
		// During the skill the unit is moved to the IGNORE layer; SKILL_EXIT puts it back on UNIT.
		KUtil.SetLayer(gameObject, LayerMask.NameToLayer("IGNORE"), true);

		m_actionCtrl.Load( m_index, "skill01", Ablility.SkillActionSpeed);

		StopCoroutine("CoAutoSkill");
		m_coroutine = null;

		// The loop count at the start is recorded, and the first MP charge is taken right away.
		m_loopCount = m_actionCtrl.GetLoopCount();
		m_pathFinder.Stop();

		UpdateUseMP();

		// VFX
		if(null == m_goWhirlwind) 
		{
			m_goWhirlwind = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, 
			"vfx/kvfx_whirlwind_0003", "root", Vector3.zero, 1.0F, 1.0F, 0.0F, true );

		}
	}

	
	protected override void SKILL_UPDATE()
	{
		// The skill ends when MP falls below the whirlwind cost or when the action finishes.
		if(m_ability.m_MP < DEFINE.REQUIRE_WHIRLWIND_MP) {
			SetNextState( eUNIT_STATE.STAND);
		} else if(false == m_actionCtrl.IsActive()) {
			SetNextState( eUNIT_STATE.STAND);
		} else {

			// A change in loop count means a new spin has started, and each spin charges MP once.
			if(m_loopCount != m_actionCtrl.GetLoopCount()) {
				m_loopCount = m_actionCtrl.GetLoopCount();
				UpdateUseMP();
			}

			m_actionCtrl.SetSequcenceSpeed(Ablility.SkillActionSpeed);

			// An automatic dash starts only when auto skill is on, there is no manual control, no
			// dash is running and no move direction is set.
			if(m_autoSkill && false == m_isManualControl && null == m_coroutine && KUtil.IsZero(m_skillMoveDirection)) {
				m_coroutine = StartCoroutine("CoAutoSkill");
			}

			// Manual steering scales run speed by m_skillMoveOffset; automatic movement uses plain
			// run speed.
			if(m_isManualControl) {
				SetMove(m_skillMoveDirection,  Ablility.RunSpeed * m_skillMoveOffset);
			} else {
				SetMove(m_skillMoveDirection,  Ablility.RunSpeed);
			}
		}
	}
	
	protected override void SKILL_EXIT()
	{
		m_coroutine = null;
		StopCoroutine("CoAutoSkill");
		m_skillMoveDirection = Vector3.zero;

		// After the skill, the nearest enemy becomes the target again, because the dash may have
		// moved the unit.
		m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );

		KUtil.SetLayer(gameObject, LayerMask.NameToLayer("UNIT"), true);

		// VFX
		if(null != m_goWhirlwind) {
			NGUITools.Destroy(m_goWhirlwind);
		}
	}


	void UpdateUseMP()
	{
		if(null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow) {
			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
		}

		// The cost is DEFINE.REQUIRE_WHIRLWIND_MP minus its KUtil.GetPercentValue with
		// m_useMpRatio. A ratio of 0 charges the full cost.
		float useMp = DEFINE.REQUIRE_WHIRLWIND_MP - KUtil.GetPercentValue(DEFINE.REQUIRE_WHIRLWIND_MP, m_ability.m_useMpRatio);
		m_ability.m_MP -= useMp;

		m_avatar.SetMpbarValue( m_ability.MpRate );
	}


	IEnumerator CoAutoSkill()
	{
		// Without a target, the nearest enemy is used. If there is still none, the dash is
		// skipped.
		if(null == m_targetActor) {
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearEnemey( this );

			if(null == m_targetActor) {
				yield break;
			}
		}


		// 타겟 기준 방향을 구한다.
		Vector3 pos1 = TM.position;
		Vector3 pos2 = m_targetActor.TM.position;

		// Heights are zeroed, so the dash direction stays horizontal.
		pos1.y = 0.0F;
		pos2.y = 0.0F;

		Vector3 dir = pos2 - pos1;
		dir.Normalize();

		// 캐릭터는 계속 방향유지.
		float time = 0.75F;
		// The direction is held for 0.75 seconds, after which the skill ends by requesting STAND.
		while(time > 0.0F) {
			time -= KTime.deltaTime;

			m_skillMoveDirection = dir;

			yield return null;
		}

		SetNextState( eUNIT_STATE.STAND);
	}





	// GROGGY
	protected override void GROGGY_ENTER()
	{
		m_actionCtrl.Load( m_index, "stun", 1.0F);
		
		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(TM.position, eBUFF_FONT.STUN);
	}
	protected override void GROGGY_UPDATE()
	{

	}
	protected override void GROGGY_EXIT()
	{		
	}

	// STUN
	protected override void STUN_ENTER()
	{
		m_actionCtrl.Load( m_index, "stun", 1.0F);
	}
	
	protected override void STUN_UPDATE()
	{
		// Stun ends only when MP equals its maximum exactly.
		if(m_ability.m_MP == m_ability.m_maxMP) {
			SetNextState( eUNIT_STATE.STAND);
		}
	}
	
	protected override void STUN_EXIT()
	{
	}

	// DIE
	protected override void DIE_ENTER()
	{		
		base.DIE_ENTER();

		// Buff processing stops and debuffs are cleared. The unit moves to the IGNORE layer so it
		// no longer takes part in collisions on the UNIT layer.
		m_buffAgent.Active = false;
		m_buffAgent.ReleaseAllDebuff();

		KUtil.SetLayer(gameObject, LayerMask.NameToLayer("IGNORE"), true);
		m_actionCtrl.Load( m_index, "die", 1.0F);

		int itemCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count;
		// Every inventory item drops at the death position, using drop data chosen by the item's
		// type and its class. The inventory list itself is not changed here.
		for(int i = 0; i < itemCount; ++i)
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[i];
			
			KDropItemData dropdata = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(item.m_type);
			KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop(TM.position, dropdata.m_index, item.m_class, false, true);
		}
	}
	
	protected override void DIE_UPDATE()
	{
		
	}
	
	protected override void DIE_EXIT()
	{
		m_buffAgent.Active = true;
	}




	// RETURN

	protected override void RETURN_ENTER()
	{
		// Portal cast: the landing height is set 4 units below the current height, and the aura
		// lasts for the configured portal time.
		m_castingTime = 0.0F;
		m_groundH = gameObject.transform.position.y - 4.0F;

		m_actionCtrl.Load( m_index, "casting", 1.0F);

		GameObject goVfx = KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_aura_0001", "root", new Vector3(0.0F, -1.17F, 0.34F), 1.0F, 1.0F, KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime, true );
		AddVFx( goVfx );
		
		Avatar.SetVisibleWeapon(false);
		
		Avatar.SetVisibleHpBar(false);
		Avatar.SetVisibelMpBar(false);

		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge(true);
			
		StartCoroutine("CoPortal");		
	}
	
	protected override void RETURN_UPDATE()
	{
		
	}
	
	protected override void RETURN_EXIT()
	{
		Avatar.SetVisibleWeapon(true);
		
		// Leaving RETURN early, for example on a hit from SetDamage, stops both portal coroutines
		// and hides the gauge.
		StopCoroutine("CoPortal");
		StopCoroutine("CoEnterPortal");
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge(false);
		
		Avatar.SetVisibleHpBar(true);
		Avatar.SetVisibelMpBar(true);
	}
	
	IEnumerator CoPortal()
	{
		while(true)
		{
			m_castingTime += KTime.deltaTime;
			// The gauge fills as castingTime divided by portalTime. For example, 1.5 s of a 3 s
			// cast shows 0.5.
			if(m_castingTime >= KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime)
				break;
			

			KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetPortalGauge(m_castingTime / KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_portalTime);
			yield return null;
		}
		
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetVisiblePortalGauge(false);
		// After a full cast the unit is invincible and hidden. The sink animation completes before
		// the portal request is sent.
		Invincible = true;
		
		Avatar.SHADER.SetActiveSilhouette(false);
		Shadow.gameObject.SetActive(false);
		
		yield return StartCoroutine("CoEnterPortal");
		
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PORTAL();
	}

	IEnumerator CoEnterPortal()
	{
		// Input is disabled and every mercenary is sent to SUCCESS before the champion sinks.
		KMonoSingletonGeneratable<KInputSystem>.Instance.SetActive(false);

		// 전투원들도 귀환 시키자.
		for(int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i) {
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			unit.SetNextState( eUNIT_STATE.SUCCESS );
		}

		m_actionCtrl.Load( m_index, "return", 1.0F);
		
		float accumTime = 0.0F;

		// The unit sinks on the same curve as CoGo, but without forward movement, until it reaches
		// m_groundH.
		while(TM.position.y > m_groundH) {
			accumTime += KTime.deltaTime;

			Vector3 pos = TM.position;

			float g = 0.2F;
			float v0 = 0.12F;

			float v = v0 - (g * accumTime);
			pos.y += v;

			if(pos.y <= m_groundH) {
				pos.y = m_groundH;
				accumTime = 0.0F;
			}

			TM.position = pos;

			yield return null;
		}
	}



	// RESURRECTION

	protected override void RESURRECTION_ENTER()
	{
		// Resurrection refills HP and MP and keeps the unit invincible until the animation ends.
		// Leaving this state clears invincibility and switches the game to FLOOR_PLAY.
		Reset();
		
		Invincible = true;
		
		m_actionCtrl.Load( m_index, "resurrection", 1.0F);
	}
	
	protected override void RESURRECTION_UPDATE()
	{
		if(false == m_actionCtrl.IsActive()){
			SetNextState( eUNIT_STATE.STAND);				
		}
	}
	
	protected override void RESURRECTION_EXIT()
	{
		Invincible = false;
		KMonoSingletonGeneratable<KGameManager>.Instance.SetNextState( eGAME_STATE.FLOOR_PLAY );
	}
	
	#endregion // BATTLE PROCESS
}
