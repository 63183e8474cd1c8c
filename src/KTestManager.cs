/*
 * Test-only controller that, on each Tick, turns touch input from KInputSystem into skill commands
 * for the champion held by KActorManager. Outside a whirlwind, a press starts the SKILL state if
 * the champion has at least 1 MP; during a whirlwind, a press, release or drag cancels the
 * automatic skill, ends the skill, or steers it.
 */
using UnityEngine;
using System;
using System.Collections;
/// <summary>
/// KTestManager 테스트용 Manager
/// </summary>
public class KTestManager : KMonoSingletonGeneratable<KTestManager>
{
    #region Members

    Vector3 m_controlDirection;

    #endregion

    #region Methods

    public bool Init()
    {
        return true;
    }

    public void Tick()
    {
        UpdateControll();
    }

    void UpdateControll()
    {
        KChampion _champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        if (!_champ.IsPossibleControl())
            return;

        if (!_champ.IsWhirlwind())
        {
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                if (_champ.Ablility.m_MP < 1f)
                    return;

                _champ.IsManualControl = true;
                _champ.SetNextState(eUNIT_STATE.SKILL);
            }
        }
        else
        {
            if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                _champ.CancelAutoSkill();
                _champ.IsManualControl = true;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
            // While the press is held the block above has already run; a drag then also steers the
            // skill, while a still press only updates the offset.
            if (!KMonoSingletonGeneratable<KInputSystem>.Instance.IsDown)
            {
                _champ.CancelSkill();
                _champ.IsManualControl = false;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
            else if (KMonoSingletonGeneratable<KInputSystem>.Instance.IsDrag)
            {
                _champ.CancelAutoSkill();
                _champ.IsManualControl = true;
                Vector3 _cameraForward = KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.transform.forward;
                // The camera forward is flattened to the ground plane so the input is rotated
                // around the vertical axis only; e.g. a camera facing +X turns an input direction
                // of (0,0,1) into (1,0,0).
                _cameraForward.y = 0;
                Quaternion _cameraRotation = Quaternion.LookRotation(_cameraForward);
                m_controlDirection =
                    _cameraRotation 
                    * KMonoSingletonGeneratable<KInputSystem>.Instance.Direction;
                m_controlDirection.Normalize();
                _champ.SkillMoveDirection = m_controlDirection;
                _champ.SkillMoveOffset = KMonoSingletonGeneratable<KInputSystem>.Instance.Offset;
            }
        }
    }

    /// <summary>
    /// Yields one frame and finishes.
    /// </summary>
    public IEnumerator CoCreate()
    {
        yield return null;
    }

    #endregion
}
