using UnityEngine;
using System.Collections;

public class KCreditScene : KScene
{
    public override IEnumerator OnEnter()
    {
        yield return null;
    }

    public override void Tick()
    {

    }

    public override IEnumerator OnExit()
    {
        yield return null;
    }
}
