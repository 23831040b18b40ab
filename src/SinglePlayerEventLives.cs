/*
 * Shows or hides the check mark of one life indicator.
 */
using UnityEngine;

public class SinglePlayerEventLives : MonoBehaviour
{
    [SerializeField] private GameObject m_check;

    public void Initialize(bool check)
    {
        m_check.SetActive(check);
    }
}
