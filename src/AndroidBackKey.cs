/*
 * Handles the Escape key, which Unity reports for the Android back button, through a priority
 * chain. The press is ignored during a tutorial or transition; otherwise it closes the shop, then
 * the top window, then asks to quit in the city, returns from the map to the city, or surrenders
 * in combat. Each handled case returns, so one press does one thing.
 */
using UnityEngine;

/// <summary>
/// Android backkey.
/// </summary>
public class AndroidBackKey : MonoBehaviour
{
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnBackKeyPush ();
		}
	}

	public void OnBackKeyPush ()
	{
		if (!GameFSM.Instance) {
			return;
		}
		if (GameFSM.Instance.IsTutorialActive ()) {
			return;
		}
		if (GameFSM.Instance.IsTransitionAcitve ()) {
			return;
		}
		if (ShopManager.Instance.ShopWindowIsOpened ()) {
			// With purchases pending, the shop stays open, but the press is still consumed.
			if (!ShopManager.Instance.PendingTransactions)
				ShopManager.Instance.CloseShopWindows ();
			return;
		}
		if (FENLAREXWindow.GetCurrentOpenedWindow () != null) {
			FENLAREXWindow currentWindow = FENLAREXWindow.GetCurrentOpenedWindow ();
			// A window without an interactable close button swallows the press.
			if (currentWindow.closeButton != null && currentWindow.closeButton.interactable) {
				SeasonEventSpinWindow spinWindow = currentWindow as SeasonEventSpinWindow;
				if (spinWindow) {
					spinWindow.FinishMinigame (true);
				} else {
					currentWindow.Close (false);
				}
			}
			return;
		}
		FSM.FSMState currentState = GameFSM.Instance.fsm.GetCurrentState ();
		if (currentState != null && currentState == GameFSM.Instance.cityState) {
			CityHud.Instance.yesNoWindow.Open ((bool _yes) => { if (_yes) Application.Quit (); else CityHud.Instance.yesNoWindow.Close (false); }, "EXIT_TITLE", "EXIT_CONTENT", true);
			return;
		}
		if (currentState != null && currentState == GameFSM.Instance.mapState) {
			GameFSM.Instance.GoToCityScene (null, null);
			return;
		}
		if (currentState != null && currentState == GameFSM.Instance.combatState && CombatManager.Instance) {
			FSM.FSMState combatState = CombatManager.Instance.Fsm.GetCurrentState ();
			// Surrender is offered only in the combat or idle substate.
			if (combatState == CombatManager.Instance.combatState || combatState == CombatManager.Instance.idleState) {
				var combatHud = GameObject.FindObjectOfType<NewCombatHud> ();
				combatHud.surrenderButton.gameObject.GetComponent<SurrenderButton>().OnClickFromBackButton();
			}
		}
	}
}
