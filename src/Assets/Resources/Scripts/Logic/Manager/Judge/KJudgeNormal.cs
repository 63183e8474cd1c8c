/*
 * Judge holding an actor target; its empty Tick means it never expires by itself.
 */
using UnityEngine;

public class KJudgeNormal : KJudge
{
    public KActor			m_target;

    public override void Tick()
    {
    }
}
