/*
 * Declares a training building that adds nothing to TrainingBuilding.
 */
using UnityEngine;

public class HeroResidence : TrainingBuilding {

}
