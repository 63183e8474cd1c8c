/*
 * Maps an equippable item type to the equipment slot of the same name.
 */
using UnityEngine;

public class KParse : MonoBehaviour
{
    public static eITEM_SLOT GetItemSlotByItemType(eITEM_TYPE type)
    {
        // Types not listed, such as CONSUMABLE, fall through and return eITEM_SLOT.MAX.
        eITEM_SLOT slot = eITEM_SLOT.MAX;

        switch (type)
        {
            case eITEM_TYPE.WEAPON: slot = eITEM_SLOT.WEAPON; break;
            case eITEM_TYPE.ARMOR: slot = eITEM_SLOT.ARMOR; break;
            case eITEM_TYPE.HELMET: slot = eITEM_SLOT.HELMET; break;
            case eITEM_TYPE.BOOTS: slot = eITEM_SLOT.BOOTS; break;
            case eITEM_TYPE.NECKLACE: slot = eITEM_SLOT.NECKLACE; break;
            case eITEM_TYPE.EARRING: slot = eITEM_SLOT.EARRING; break;
            case eITEM_TYPE.RING: slot = eITEM_SLOT.RING; break;
            case eITEM_TYPE.GLOVES: slot = eITEM_SLOT.GLOVES; break;
        }

        return slot;
    }
}
