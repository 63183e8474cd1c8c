/*
 * Drop item handled through two states: while staying it hands itself to the champion once within
 * 500 units, and while being picked up it moves toward the pickup transform and finally removes
 * itself from KActorManager.
 */
using UnityEngine;

public class KVirtualDropItem : KDropItem
{
    public KVirtualDropItem()
    {

    }

    protected override void STAY_UPDATE()
    {
        if ( true == KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.IsDie() )
        {
            return;
        }

        if( true == KUtil.IsInsideDistance( transform.position, KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.TM.position, 500f ) )
        {
            SetPickupUnit( KMonoSingletonGeneratable<KActorManager>.Instance.Chamion );
        }
    }

    protected override void PICKUP_UPDATE()
    {
        // ln rises by 4 times KTime.deltaTime per call and, as the Lerp factor, places the item
        // between lo and the pickup point; at 1 or more the item disappears.
        ln += KTime.deltaTime * 4f;
        if ( ln >= 1f )
        {
            m_currentState = eDROPITEM_STATE.DISAPPEAR;
            KMonoSingletonGeneratable<KActorManager>.Instance.RemoveVirtualDropItem( this );
        }

        m_tm.position = Vector3.Lerp( lo, m_tmPickup.position, ln );
    }
}
