using System;

/// <summary>
/// An int kept only XOR-ed with a random key, so the plain value is found neither in memory nor in the save file.
/// </summary>
public class ScrambledInt
{
	public int scrambled { get; private set; }
	public int key { get; private set; }

	public ScrambledInt(int _value)
	{
		Set(_value);
	}

	public ScrambledInt(int _scrambled, int _key)
	{
		scrambled = _scrambled;
		key = _key;
	}

	/// <summary>
	/// A new key on every change.
	/// </summary>
	private void Set(int _value)
	{
		key = Random.Shared.Next();
		scrambled = _value ^ key;
	}

	public void Add(int _quantity)
	{
		Set(GetUnsafeValue() + _quantity);
	}

	public void Subtract(int _quantity)
	{
		Set(GetUnsafeValue() - _quantity);
	}

	public int GetUnsafeValue()
	{
		return scrambled ^ key;
	}
}
