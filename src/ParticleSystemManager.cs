using UnityEngine;

/// <summary>
/// Plays particle effects in the world: a copy of the effect at a place, removed when it is over.
/// </summary>
public class ParticleSystemManager
{
	public const float EFFECT_SECONDS = 2f;

	private static ParticleSystemManager instance;

	public static ParticleSystemManager Instance
	{
		get
		{
			if (instance == null)
				instance = new ParticleSystemManager();
			return instance;
		}
	}

	public GameObject Emit(GameObject _effect, Vector3 _position, bool _autoDestroy)
	{
		GameObject copy = Object.Instantiate(_effect);
		copy.transform.position = _position;
		copy.SetActive(true);
		if (_autoDestroy)
			Object.Destroy(copy, EFFECT_SECONDS);
		return copy;
	}
}
