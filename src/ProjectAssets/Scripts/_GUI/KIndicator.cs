/*
 * Shows a busy indicator while transaction tasks are pending. After Init, each Tick turns the GUI
 * indicator on when TransactionTaskManager reports any task and off when it reports zero or fewer.
 * ForcedDeactive hides the indicator and stops Tick from changing it until Init runs again.
 */
using UnityEngine;
using PelveVio;

public class KIndicator : KMonoSingletonGeneratable< KIndicator >
{
    bool m_active = false;

    public bool Init()
    {
        m_active = true;

        return true;
    }

    public void Tick()
    {
        if (!m_active)
        {
            return;
        }

        if( 0 >= TransactionTaskManager.Instance.GetTransactionTaskCount() )
        {
            KMonoSingletonGeneratable<KGUI>.Instance.SetActiveIndicator(false);
        }
        else
        {
            KMonoSingletonGeneratable<KGUI>.Instance.SetActiveIndicator(true);
        }
    }

    public void ForcedDeactive()
    {
        m_active = false;
        KMonoSingletonGeneratable<KGUI>.Instance.SetActiveIndicator(false);
    }
}
