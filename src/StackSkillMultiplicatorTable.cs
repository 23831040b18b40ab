/*
 * Asset holding multipliers looked up by stack index, with out-of-range indices clamped to the
 * ends.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "StackTable", menuName = "Table/StackTable")]
public class StackSkillMultiplicatorTable : ScriptableObject
{
    [SerializeField] private float[] multiplicatorStack;

    /// <summary>
    /// With five entries, -2 reads entry 0 and 10 reads entry 4.
    /// </summary>
    public float GetMultiplicator (int _index)
    {
        int index = Mathf.Clamp (_index, 0, multiplicatorStack.Length - 1);
        return multiplicatorStack[index];
    }
}
