/*
 * Base component for a timed hit area owned by a unit. Tick counts LifeTime down and queues
 * removal with KJudgeManager at zero. A negative LifeTime means the judge lasts until Remove is
 * called. The applied-ID list records what the judge has already hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class KJudge : MonoBehaviour
{
	protected int		m_ID		= 0;
	public int ID
	{
		get { return m_ID; }
		set { m_ID = value; }
	}

	protected int		m_masterID;
	public int MasterID
	{
		set { m_masterID = value; }
	}		

	protected eTEAM_TYPE	m_team;
	public eTEAM_TYPE Team
	{
		set { m_team = value; }
	}

	protected Transform	m_tm;

	protected float		m_lifeTime;
	public float LifeTime
	{
		get { return m_lifeTime; }
		set { m_lifeTime = value; }
	}       

	protected bool m_isSkill = false;
	public bool IsSkill
	{
		get { return m_isSkill; }
		set { m_isSkill = value; }
	}

	protected float		m_damage;
	public float Damage
	{
		get { return m_damage; }
		set { m_damage = value; }
	}

	protected string	m_actionPath;
	public string ActionPath
	{
		get { return m_actionPath; }
		set { m_actionPath = value; }
	}

	protected float m_missilBounce = 0.0f;
	public float MissileBounce
	{
		set
		{
			m_missilBounce = value;
		}
	}

	/// <summary>
	/// KJudgeCircle skips units whose IDs are here, so it hits each unit at most once.
	/// </summary>
	protected List<int>	m_applyIDs = new List<int>();

	public virtual bool Init()
	{
		return true;
	}

	public virtual void Tick()
    {
		// A lifetime that starts negative never counts down. A lifetime that drops below zero also
		// stays negative, so this check stops removal from being queued again on later ticks.
		if(m_lifeTime < 0.0f)
        {
            return;
        }

        m_lifeTime -= UnityEngine.Time.deltaTime;

        if(m_lifeTime <= 0.0f)
        {
            KMonoSingletonGeneratable<KJudgeManager>.Instance.RemoveJudge(m_ID);
        }
    }

	public bool IsApplyID(int ID)
	{
		for (int i = 0; i < m_applyIDs.Count; ++i)
		{
			int id = m_applyIDs[i];
			if (id == ID)
			{
				return true;
			}
		}
		return false;
	}

	public void AddApplyID(int ID)
	{
		m_applyIDs.Add(ID);
	}

	public void Remove()
	{
		KMonoSingletonGeneratable<KJudgeManager>.Instance.RemoveJudge(m_ID);
	}
}
