/*
 * Data record for one queued hit: attacker and defender IDs, a horizontal direction, the action
 * path, final and per-element damage, the critical flag, the attacker's level and the attacker's
 * buffs at creation.
 */
using System.Collections.Generic;
using UnityEngine;

public class KAttack
{
    public ulong            m_ID;       
	public int			    m_offenseID;
	public int			    m_defenceID;
    public Vector3		    m_direction;
	public string		    m_pathAction;

	public bool             m_critical;
	public float            m_damage;
    public int              m_attackerLevel;

	public float            m_coldDamage;
	public float            m_fireDamage;
	public float            m_lightningDamage;
	public float            m_poisonDamage;

	public List<KBuff>      m_attackerBuffs = new List<KBuff>();
}
