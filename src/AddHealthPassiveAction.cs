/*
 * Heals the target by a fraction of the executer's maximum life, but only when the target is below
 * full health, showing a life label and optional particles at the executer first. The action
 * always ends immediately, whether or not any healing happened.
 */
using System;
using UnityEngine;

public class AddHealthPassiveAction : PassiveActionController
{
    public GameObject specialParticleSystem;

    public override void StartExecutingAction(Action _callback)
    {
        base.StartExecutingAction(_callback);
        float quantityToSanate = GetHealthQuantity();
        if (Target.MyLifeModule.GetPercentage() < 1)
        {
            FENLAREXLabelManager.Instance.SetNextImageForLabel(Target.transform, PassiveSkillSO.spriteIcon, FENLAREXLabelManager.NextLabelImageType.LIFE);
            if (specialParticleSystem != null)
            {
                ParticleSystemManager.Instance.Emit(specialParticleSystem, Executer.transform.position, true);
            }

            Target.MyLifeModule.AddLife(quantityToSanate);
        }
        EndAction();
    }

    public override string GetReadableEffect(bool _positive)
    {
        string log = string.Empty;
        if (!_positive)
        {
            log = "SKIP_LABEL";
        }
        return log;
    }

    private float GetHealthQuantity()
    {
        // The amount scales with the executer's max life, not the target's: value 0.2 and executer
        // maxLife 500 heal 100.
        return this.Action.value * Executer.MyLifeModule.maxLife;
    }
}
