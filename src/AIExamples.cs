/*
 * Shows inspector attributes: Unity's built-in field attributes first, then AdvancedInspector's
 * Inspect and ReadOnly, applied to fields, a getter and a method, either fixed or switched at
 * runtime by a named method.
 */
using UnityEngine;
using System;
using AdvancedInspector;

#region Script example 0

/// <summary>
/// UnityEngine attributes usage example
/// </summary>
public class AIExample0_UnityAttributes : MonoBehaviour
{
	[Range(0, 10)]
	public int rangeField;
	
	[Header("This is a header")]
	public int headerField;
	
	[Tooltip("This is a tooltip")]
	public int tooltipField;
	
	[Space(10)]
	public int spaceField;
	
	[Multiline]
	public string multilineField;
	
	[TextArea]
	public string textAreaField;
}

#endregion

#region Script example 10

/// <summary>
/// Custom ReadOnly attribute usage example
/// </summary>
[AdvancedInspector]
public class AIExample10_ReadOnly : MonoBehaviour
{
	[Inspect]
	[ReadOnly]
	public float myField;
	
	[Inspect]
	public float MyGetter
	{
		get { return myField; }
	}
	
	[Inspect]
	[ReadOnly]
	public void MyMethod()
	{
		myField++;
	}
}

#endregion

#region Script example 11

/// <summary>
/// Dynamic (ReadOnly) attribute usage example
/// </summary>
[AdvancedInspector]
public class AIExample11_ReadOnlyDynamic : MonoBehaviour
{
	/// <summary>
	/// The string must match the private IsReadOnly method below, so renaming that method means
	/// updating this argument.
	/// </summary>
	[Inspect]
	[ReadOnly("IsReadOnly")]
	public bool myVariable;
	
	private bool isReadOnly = true;
	
	private bool IsReadOnly()
	{
		return isReadOnly;
	}
	
	[Inspect]
	public void PressMe()
	{
		// Each press flips the flag that IsReadOnly returns, which starts true.
		isReadOnly = !isReadOnly;
	}
}

#endregion
