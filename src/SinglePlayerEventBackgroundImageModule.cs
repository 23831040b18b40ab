/*
 * Empty component; its Start and Update methods have no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerEventBackgroundImageModule : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
