using UnityEngine;

/// <summary>
/// Base of the modules a combat scene is built from; DefaultCombatModule is the plain one.
/// </summary>
public class CombatModule : MonoBehaviour
{
}
