using UnityEngine ;
using UnityEngine.UI ;

public class PendingGiftRewardsWindow : PendingRewardsWindow {
	public Text giftMsg ; // custom for this window
	public override void Open ( RewardsRegistry _rewardsRegistry ) {
		base.Open ( _rewardsRegistry ) ;
		giftMsg.text = _rewardsRegistry.msg ; // custom for gifts
		// Must follow setting the message, since ArabicFix reads giftMsg's current text.
		giftMsg.ArabicFix () ; } }
