/*
 * Singleton that keeps dungeon progress and per-item "new" flags in PlayerPrefs. Each property
 * reads and writes one key, except the portal position, which uses three floats. A missing key
 * gives map 1, a portal at the origin, and -1 for the regen point, monster and boss counts, HP and
 * MP. ClearDungeonSaveData resets the map to 0 and the counts and regen point to -1, and leaves
 * the portal, HP and MP as they were. SaveItemID marks only identified, non-consumable items found
 * in the user's warehouse; IsNewItem reads that mark and RemoveNewItem deletes it.
 */
using UnityEngine;

public class KIOSystem : KMonoSingletonGeneratable< KIOSystem >
{
    public int CurrentMap
    {
        get
        {
            int value = PlayerPrefs.GetInt("KEY_SAVE_MAP", 1);
            return value;
        }
        set
        {
            PlayerPrefs.SetInt("KEY_SAVE_MAP", value);
        }
    }

    public int CurrentRegenPoint
    {
        get { return PlayerPrefs.GetInt("KEY_SAVE_REGEN", -1); }
        set
        {
            PlayerPrefs.SetInt("KEY_SAVE_REGEN", value);
        }
    }

    public int CurrentMonsterCount
    {
        get
        {
            return PlayerPrefs.GetInt("KEY_SAVE_MON_COUNT", -1);
        }
        set
        {
            PlayerPrefs.SetInt("KEY_SAVE_MON_COUNT", value);
        }
    }

    public int CurrentBossCount
    {
        get
        {
            return PlayerPrefs.GetInt("KEY_SAVE_BOSS_COUNT", -1);
        }
        set
        {
            PlayerPrefs.SetInt("KEY_SAVE_BOSS_COUNT", value);
        }
    }

    
    public Vector3 PortalPosition
    {
        get
        {
            Vector3 pos = Vector3.zero;
            pos.x = PlayerPrefs.GetFloat("KEY_SAVE_PORTAL_X", 0.0f);
            pos.y = PlayerPrefs.GetFloat("KEY_SAVE_PORTAL_Y", 0.0f);
            pos.z = PlayerPrefs.GetFloat("KEY_SAVE_PORTAL_Z", 0.0f);

            return pos;
        }
        set
        {
            PlayerPrefs.SetFloat("KEY_SAVE_PORTAL_X", value.x);
            PlayerPrefs.SetFloat("KEY_SAVE_PORTAL_Y", value.y);
            PlayerPrefs.SetFloat("KEY_SAVE_PORTAL_Z", value.z);
        }
    }

    public float SaveHP
    {
        get
        {
            return PlayerPrefs.GetFloat("KEY_SAVE_HP", -1.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("KEY_SAVE_HP", value);
        }
    }

    public float SaveMP
    {
        get
        {
            return PlayerPrefs.GetFloat("KEY_SAVE_MP", -1.0f);
        }
        set
        {
            PlayerPrefs.SetFloat("KEY_SAVE_MP", value);
        }
    }

    public bool Init()
    {
        return true;
    }

    public void ClearDungeonSaveData()
    {
        // A cleared map is 0, which differs from the default of 1 returned when the key is
        // missing.
        CurrentMap = 0;
        CurrentMonsterCount = -1;
        CurrentBossCount = -1;
        CurrentRegenPoint = -1;
    }

    public void SaveItemID(ulong ID)
    {
        KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(ID);
        if (item == null)
        {
            return;
        }
        if (item.m_type == eITEM_TYPE.CONSUMABLE)
        {
            return;
        }
        if( !item.m_identify)
        {
            return;
        }
        
        // The key is the decimal ID string, so ID 42 is stored under "42", next to the fixed keys
        // above.
        PlayerPrefs.SetInt(ID.ToString(), 1);
    }

    public bool IsNewItem(ulong ID)
    {
        int nNew = PlayerPrefs.GetInt(ID.ToString(), 0);
        return nNew == 1;
    }

    public void RemoveNewItem(ulong ID)
    {
        PlayerPrefs.DeleteKey(ID.ToString());
    }
}
