/*
 * ScriptableObject asset holding one GameOfferContent.
 */
using UnityEngine;

public class GameOfferSO : ScriptableObject {
    public GameOfferContent offer;
}
