/*
 * Component holding tuning values such as drop rates, potion settings, counts and base stats.
 * KConfig reads it from the ConfigData prefab and uses Clone to copy those values onto its own
 * instance of this component, so edits to the prefab reach the game only through that copy.
 */
using UnityEngine;

public class KConfigData : MonoBehaviour
{
    /// <summary>
    /// The defaults below are what a newly added component holds until Clone overwrites them.
    /// </summary>
    public float m_itemDropRate         = 10f;                  // % -> 10%   
    public float m_legendDropRate       = 10f;                  // % -> 10%   
    public float m_setDropRate          = 10f;                  // % -> 10%   
    public float m_portalTime           = 5f;                   // Sec
    public int m_warehouseCount         = 1;                    // EA
    public int m_bagCount               = 1;                    // EA
    public int m_difficulty             = 1;
    public float m_potionRecoveryRate   = 50f;
    public float m_potionCoolTime       = 10f;
    public int m_resurrectionCont       = 50;
    public float m_pickupDistance       = 10f;

    public int m_HpPotionCount          = 10;
    public int m_MpPotionCount          = 10;

    public int m_level                  = 1;
    public float m_HP                   = 350f;
    public float m_MP                   = 50f;
    public float m_minATK               = 10f;
    public float m_maxATK               = 20f;
    public float m_minDEF               = 10f;
    public float m_maxDEF               = 20f;

    /// <summary>
    /// Copies each of the 20 fields onto dest one by one; dest must be non-null, and the ref is
    /// only read, never reassigned.
    /// </summary>
    public void Clone( ref KConfigData dest )
    {
        dest.m_itemDropRate             = m_itemDropRate;
        dest.m_legendDropRate           = m_legendDropRate;
        dest.m_setDropRate              = m_setDropRate;
        dest.m_portalTime               = m_portalTime;
        dest.m_warehouseCount           = m_warehouseCount;
        dest.m_bagCount                 = m_bagCount;
        dest.m_difficulty               = m_difficulty;
        dest.m_potionRecoveryRate       = m_potionRecoveryRate;
        dest.m_potionCoolTime           = m_potionCoolTime;
        dest.m_resurrectionCont         = m_resurrectionCont;
        dest.m_pickupDistance           = m_pickupDistance;
        dest.m_HpPotionCount            = m_HpPotionCount;
        dest.m_MpPotionCount            = m_MpPotionCount;
        dest.m_level                    = m_level;
        dest.m_HP                       = m_HP;
        dest.m_MP                       = m_MP;
        dest.m_minATK                   = m_minATK;
        dest.m_maxATK                   = m_maxATK;
        dest.m_minDEF                   = m_minDEF;
        dest.m_maxDEF                   = m_maxDEF;
    }
}
