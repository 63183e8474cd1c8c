using UnityEngine;
using KEngine;

/// <summary>
/// Adds nothing beyond base initialization; Init always succeeds.
/// </summary>
public class KSoldierWindow : KWindow
{
	// Use this for initialization
	public override bool Init()
    {
        base.Init();

		return true;
	}
}
