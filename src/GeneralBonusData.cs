/*
 * Plain data holder pairing a bonus type and reason with a value.
 */
using VALVAVEL.Utils;
using UnityEngine;

public class GeneralBonusData
{
   public BonusTypes bonusType;
   public GeneralBonusReason bonusReason;
   public float bonusValue;
}
