/*
 * Base actor component that holds an ID, index, team, avatar, shadow, target and an action
 * controller, with virtual movement, damage and hit-check hooks that do nothing here. Init creates
 * the action controller, and Tick does nothing until Init has run. Each Tick advances the
 * controller by the tick scale and then runs the queued apply sequences. Looping sound objects are
 * collected and later released together through the sound manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class KActor : MonoBehaviour {
	protected int m_ID;
	protected int m_index;
	protected int m_actionIndex;
	
	protected KAvatar m_avatar; // avater;
	protected KShadow m_shadow; // 그림자 처리용;
	protected KActionController m_actionCtrl;
	protected KActor m_targetActor;
	protected Transform m_tm;

	protected bool m_isManualControl;
	protected float m_skillMoveOffset;
	
	protected eTEAM_TYPE m_team = eTEAM_TYPE.MAX;
	
	protected List<KApplySequence> m_applySequences = new List<KApplySequence>();
	
	protected bool m_autoAction = true;
	protected bool m_autoSkill = true;
	/// <summary>
	/// Scales deltaTime for both the action controller and the apply sequences; at 0.5, timed
	/// entries come due half as fast.
	/// </summary>
	protected float m_tickScale = 1.0f; // bullet time;
	
	protected Vector3 m_skillMoveDirection = Vector3.zero;
	
	protected List<GameObject> m_loopSounds = new List<GameObject>();
	

	public bool IsManualControl{ 
		set{ m_isManualControl = value; }
	}
	
	public bool AutoSkill{
		get{ return m_autoSkill; }
		set{ m_autoSkill = value; }
	}
	
	public Vector3 SkillMoveDirection{
		get{ return m_skillMoveDirection; }
		set{ m_skillMoveDirection = value; }
	}
	
	public float SkillMoveOffset{
		get{ return m_skillMoveOffset;}
		set{ m_skillMoveOffset = value;}
	}
	
	public float TimeScale // bullet time;
	{
		get{ return m_tickScale; }
		set{ m_tickScale = value; }
	}
	
	public bool AutoAction{
		get{ return m_autoAction;}
		set{ m_autoAction = value; }
	}
	
	public int ID{
		get{ return m_ID; }
		set{ m_ID = value; }
	}
	
	public int Index{
		get{ return m_index; }
		set{ m_index = value; }
	}
		
	public KAvatar Avatar{
		get{ return m_avatar; }
		set{ m_avatar = value; }
	}
	
	public KShadow Shadow{
		get{ return m_shadow; }
		set{ m_shadow = value; }
	}
	
	public eTEAM_TYPE Team{
		get{ return m_team; }
		set{ m_team = value; }
	}
	
	public KActor TagetActor {
		get{ return m_targetActor; }
		set{ m_targetActor = value; }
	}

	/// <summary>
	/// Caches the transform on first read.
	/// </summary>
	public Transform TM{
		get{ 
			if( null == m_tm )
				m_tm = gameObject.transform;
			return m_tm;
		}
	}
	
	public KActionController ActionController{
		get{ return m_actionCtrl; }
	}

	/// <summary>
	/// Creates the controller only when none exists, so repeated calls keep the current one; always
	/// returns true.
	/// </summary>
	public virtual bool Init(){ 
		if( m_actionCtrl == null ) 
		{
			m_actionCtrl = new KActionController();
			m_actionCtrl.Init(this);
		}
		return true;
	}

	public virtual void Tick(){
		if( m_actionCtrl == null )
			return;
		m_actionCtrl.Tick(m_tickScale);
		UpdateApply();
	}
		
	public void SetModel(KAvatar model)
	{
		m_avatar = model;
	}
	
	/// <summary>
	/// Reads the controller directly, so Init must have run first.
	/// </summary>
	public bool IsActiveAction(){
		return m_actionCtrl.IsActive();
	}

	public virtual void SetMove(Vector3 pos){
		
	}
	
	public virtual void SetMove(Vector3 dir, float speed){
		
	}
	
	/// <summary>
	/// Base version applies nothing and reports 0 effective damage.
	/// </summary>
	public virtual float SetDamage(eELEMENT element, float damage, int attackerID, int level, bool critical = false){
		return 0.0f; // 유효데미지 리턴;
	}
	
	public virtual bool IsPossibleHit(){ return false;}
	public virtual bool IsAliveTarget(){ return false;}
	public virtual bool IsRemove(){ return false; }
	
	public virtual void AddApplySequence(KAttack attack){
		KApplySequence seq = new KApplySequence();
		seq.m_damage = attack.m_damage;
		seq.m_attackerID = attack.m_offenseID;
		seq.m_attackerLevel = attack.m_attackerLevel;
		seq.m_fireDamage = attack.m_fireDamage;
		seq.m_coldDamage = attack.m_coldDamage;
		seq.m_lightningDamage = attack.m_lightningDamage;
		seq.m_poisonDamage = attack.m_poisonDamage;
		seq.m_critical = attack.m_critical;
		
		seq.Load(attack.m_pathAction );
		
		m_applySequences.Add(seq);
	}
	
	/// <summary>
	/// Unlike the KAttack overload, sets no fire, cold, lightning or poison damage, so those keep
	/// whatever KApplySequence starts with.
	/// </summary>
	public virtual void AddApplySequence(float damage, int attackerID, int attackerLevel, bool critical, string path){
		KApplySequence seq = new KApplySequence();
		seq.m_damage = damage;
		seq.m_attackerID = attackerID;
		seq.m_attackerLevel = attackerLevel;
		seq.m_critical = critical;
		
		seq.Load( path );
		m_applySequences.Add(seq);
	}
	
	/// <summary>
	/// Both loops run backward so that RemoveAt inside them skips nothing. With accumTime 0.3 and
	/// entries timed 0.1 and 0.5, only the 0.1 entry fires, and the sequence stays queued for the
	/// 0.5 one.
	/// </summary>
	void UpdateApply(){
		for( int i = m_applySequences.Count - 1; i > -1; --i ){
			KApplySequence seq = m_applySequences[i];
			seq.m_accumTime += KTime.deltaTime * m_tickScale;
			for( int j = seq.m_datas.Count - 1; j > -1; --j ){
				KActionData d = seq.m_datas[j];
				if( seq.m_accumTime < d.m_time ) continue;
					// Removing the entry before OnStart means each entry fires at most once.
					seq.m_datas.RemoveAt(j);
					d.OnStart(this);
			}
			
			// A sequence that loaded no entries is dropped on its first update.
			if( 0 == seq.m_datas.Count )
			{
				m_applySequences.Remove(seq);
			}
		}
	}

	public void AddSound(GameObject go )
	{
		m_loopSounds.Add(go);
	}
	
	
	public void RemoveAllSound(){
		for( int i = 0; i < m_loopSounds.Count; ++i )
			KMonoSingletonGeneratable<KSoundManager>.Instance.RemoveSound( m_loopSounds[i] );
		
		m_loopSounds.Clear();
	}
}
