/*
 * Keeps a unit's active buffs and debuffs in two lists, creating each effect by reflection from
 * its type name and reusing an existing one of the same type. Tick advances every effect and drops
 * those that turned inactive, but only after Active has been set true. The battle start, event,
 * action, hit damage and damage hooks reach only the buff list, and the two damage hooks sum what
 * each buff returns. Effects are added through AddBuff or AddDebuff, which re-initialise the
 * effect and then call OnActive.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

public class KAgentBuff
{
    List<KBuff> m_buffs = new List<KBuff>();
    List<KBuff> m_debuffs = new List<KBuff>();
    /// <summary>
    /// Starts false, so Tick does nothing until the Active setter is called with true.
    /// </summary>
    bool m_active;

    public bool Active
    {
        set { m_active = value; }
    }

    /// <summary>
    /// Both lists are walked from the end so that removing the current element does not skip the
    /// next one; each removed effect gets OnDeative first.
    /// </summary>
    public void Tick()
    {
        if( false == m_active )
        {
            return;
        }

        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_buffs[i];
            kBuff.Tick();
            if( false == kBuff.m_active )
            {
                kBuff.OnDeative();
                m_buffs.Remove( kBuff );
            }
        }

        for ( int i = m_debuffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_debuffs[i];
            kBuff.Tick();
            if ( false == kBuff.m_active )
            {
                kBuff.OnDeative();
                m_debuffs.Remove( kBuff );
            }
        }
    }
    
    public void OnBattleStart()
    {
        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_buffs[i];
            kBuff.OnBattleStart();
        }
    }

    public void OnEvent()
    {
        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_buffs[i];
            kBuff.OnEvent();
        }
    }

    /// <summary>
    /// Returns only the sum of the buffs' extra damage, not the damage plus extras; with no buffs
    /// it returns 0.
    /// </summary>
    public float OnHitDamage( KUnit unit, float damage )
    {
        float hitDamage = 0f;

        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {            
            KBuff kBuff = m_buffs[i];
            hitDamage += kBuff.OnHitDamage( unit , damage );
        }

        return hitDamage;
    }

    public float OnDamage( int ID, int level, float damage )
    {
        float addDamage = 0f;

        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_buffs[i];
            addDamage += kBuff.OnDamage( ID, level, damage );
        }

        return addDamage;
    }

    public void OnAction()
    {
        for ( int i = m_buffs.Count - 1; i >= 0; --i )
        {
            KBuff kBuff = m_buffs[i];
            kBuff.OnAction();
        }
    }

    public List<KBuff> GetBuffs()
    {
        return m_buffs;
    }

    /// <summary>
    /// True when any debuff's type matches any argument; each argument must be a boxed eBUFF_TYPE,
    /// or the cast throws InvalidCastException.
    /// </summary>
    public bool IsApplyDebuff( params object[] args )
    {
        for ( int i = 0; i < m_debuffs.Count; ++i )
        {
            for ( int j = 0; j < args.Length; ++j )
            {
                if( m_debuffs[i].m_type == (eBUFF_TYPE)args[j] )
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void ReleaseAllBuff()
    {
        for ( int i = 0; i < m_buffs.Count; ++i )
        {
            m_buffs[i].OnDeative();
        }
        m_buffs.Clear();
    }

    public void ReleaseAllDebuff()
    {
        for ( int i = 0; i < m_debuffs.Count; ++i )
        {
            m_debuffs[i].OnDeative();
        }
        m_debuffs.Clear();
    }

    /// <summary>
    /// Removes every buff of the given type, walking backwards for the same reason as Tick.
    /// </summary>
    public void ReleaseBuff( eBUFF_TYPE type )
    {
        for ( int i = m_buffs.Count -1; i > -1 ; --i )
        {
            KBuff buff = m_buffs[i];
            if( buff.m_type == type )
            {
                buff.OnDeative();
                m_buffs.Remove( buff );
            }
        }
    }

    /// <summary>
    /// Adding a type that already exists re-initialises that same instance, replacing its duration
    /// and, when given, its values, instead of stacking a second one.
    /// </summary>
    public void AddBuff( eBUFF_TYPE type, KUnit unit, float durationTime, List<float> value, bool overlap = false )
    {
        KBuff buff = null;

        if( true == overlap )
        {
        }
        else
        {
            buff = GetBuff( type );
        }

        buff.Init( unit, durationTime, value );
        buff.OnActive();
    }

    public void AddDebuff( eBUFF_TYPE type, KUnit unit, float durationTime, List<float> value = null, bool overlap = false )
    {
        // Groggy and Freeze are refused for units immune to them: an IMMUNE font is shown and no
        // debuff is created or refreshed.
        switch (type)
        {
            case eBUFF_TYPE.Groggy:
                if (unit.Ablility.m_immuneStun )
                {
                    KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
                    return;
                }
                break;
            case eBUFF_TYPE.Freeze:
                if (unit.Ablility.m_immuneFreez )
                {
                    KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(unit.TM.position, eBUFF_FONT.IMMUNE);
                    return;
                }
                break;
        }
        KBuff buff = null;

        if( true == overlap )
        {
        }
        else
        {
            buff = GetDebuff( type );
        }

        buff.Init( unit, durationTime, value );
        buff.OnActive();
    }

    /// <summary>
    /// Looks up by m_type, which subclasses set in Init, so a new buff becomes findable once
    /// AddBuff has initialised it. Otherwise it creates the class named "KBuff" plus the enum name,
    /// e.g. AttackSpeed gives KBuffAttackSpeed; creation throws if no such type is found.
    /// </summary>
    KBuff GetBuff( eBUFF_TYPE type )
    {
        for ( int i = 0; i < m_buffs.Count; ++i )
        {
            if( type == m_buffs[i].m_type )
            {
                return m_buffs[i];
            }
        }

        Assembly assem = Assembly.GetExecutingAssembly();
        System.Type t = assem.GetType("KBuff" + type.ToString());

        object oJudge = System.Activator.CreateInstance(t);
        KBuff kBuff = oJudge as KBuff;
        m_buffs.Add( kBuff );

        return kBuff;
    }

    KBuff GetDebuff(eBUFF_TYPE type)
    {
        for (int i = 0; i < m_debuffs.Count; ++i)
        {
            if (type == m_debuffs[i].m_type)
            {
                return m_debuffs[i];
            }
        }

        // Same as GetBuff but with the "KDebuff" prefix, so Slow resolves to KDebuffSlow.
        Assembly assem = Assembly.GetExecutingAssembly();
        System.Type t = assem.GetType("KDebuff" + type.ToString());

        object oJudge = System.Activator.CreateInstance(t);
        KBuff kBuff = oJudge as KBuff;
        m_debuffs.Add(kBuff);

        return kBuff;
    }
}
