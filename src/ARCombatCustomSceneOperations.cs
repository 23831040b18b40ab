/// <summary>
/// The AR combat scene: once the fight starts, the arena stays where it was placed.
/// </summary>
public class ARCombatCustomSceneOperations : ARCustomSceneOperations
{
	public void StartCombat()
	{
		ArFsm.arController.ToggleTouch(false);
		ArFsm.planeManager.enabled = false;
	}
}
