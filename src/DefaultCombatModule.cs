/*
 * Uses the base CombatModule behaviour unchanged, adding no members.
 */
using UnityEngine;

public class DefaultCombatModule : CombatModule
{
}
