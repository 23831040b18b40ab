/*
 * Picks which task properties apply to a player segment. Segment B gets testBTask when it is set.
 * If testBTask is null, play mode returns the default. Outside play mode,
 * AutoGenerateTaskPropertyTest is called with testBTask by reference, and whatever that leaves is
 * returned.
 */
using VALVAVEL.Utils;
using Reborn.TaskManaging;
using UnityEngine;

/// <summary>
/// Test helper will assure that B is always not null for testing
/// </summary>
public class TaskPropertiesHelper : MonoBehaviour {
    public static TaskProperties<T> GetActionBuildingTaskProperty<T> (SegmentTypes segmentType, TaskProperties<T> defaultTask, TaskProperties<T> testBTask) where T : struct, System.IConvertible {
        // Every segment other than B receives defaultTask.
        if (segmentType == SegmentTypes.B) {
            if (testBTask == null) {
                if (Application.isPlaying == false) {
                    AutoGenerateTaskPropertyTest<T> (segmentType, ref testBTask, defaultTask);
                }
                else {
                    return defaultTask;
                }            
            }
            return testBTask;
        }
        return defaultTask;
    }

    /// <summary>
    /// The B properties are passed by reference so that anything assigned here reaches the caller's
    /// return value.
    /// </summary>
    public static void AutoGenerateTaskPropertyTest<T> (SegmentTypes segmentType, ref TaskProperties<T> TaskPropertyTestB, TaskProperties<T> defaultTask) where T : struct, System.IConvertible {
    }


}
