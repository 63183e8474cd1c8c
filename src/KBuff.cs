/*
 * Base for every buff and debuff: KAgentBuff calls Init, OnActive, Tick and OnDeative, and the
 * optional hooks default to doing nothing or adding 0 damage.
 */
using System.Collections.Generic;

public abstract class KBuff
{
    public bool m_active = true;
    protected float m_accumTime;

    public eBUFF_TYPE m_type;

    public bool m_infinity;
    public KUnit m_unit;
    public float m_durationTime;
    public List<float> m_values;
    public int m_level;

    public abstract void OnActive();

    public abstract void Tick();

    public abstract void OnDeative();

    public virtual void Init( KUnit unit, float durationTime, List<float> value )
    {
        m_unit = unit;
        m_durationTime = durationTime;

        // A duration of exactly -1 marks the effect as never expiring.
        if ( durationTime == -1f )
        {
            m_infinity = true;
        }

        // The list is copied, so later edits by the caller do not reach the buff; a null list
        // keeps any earlier values.
        if( null != value )
        {
            m_values = new List<float>( value );
        }

        m_active = true;
    }

    public virtual void OnBattleStart()
    {

    }

    public virtual void OnHit( KUnit unit )
    {

    }

    public virtual float OnHitDamage( KUnit unit, float damage )
    {
        return 0f;
    }

    public virtual void OnAction()
    {

    }

    public virtual float OnDamage( int ID, int level, float damage )
    {
        return 0f;
    }

    public virtual void OnEvent()
    {

    }

    /// <summary>
    /// Shallow copy: the clone shares m_unit and the m_values list.
    /// </summary>
    public object Copy()
    {
        return this.MemberwiseClone();
    }
}
