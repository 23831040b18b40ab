using UnityEngine;

/// <summary>
/// Keeps the fighters' tables.
/// </summary>
public class FighterManager : MonoBehaviour
{
    public static FighterManager Instance { get; private set; }

    public FighterTypeUnlockSO fighterTypeUnlockTable;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
