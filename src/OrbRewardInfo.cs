/// <summary>
/// Shows an orb reward: after base setup, the name is localized from the orb's color and size, the
/// value reads "+" plus the quantity, and the thumbnail is a snapshot of the orb's pack texture.
/// </summary>
public class OrbRewardInfo : ChestRewardInfo {
	public override void Initialize ( RewardCollection _reward, bool _showThumbnailOnInitialize, bool _checkForErrors ) {
		base.Initialize ( _reward, _showThumbnailOnInitialize, _checkForErrors ) ;
		OrbReward _orbReward = Reward.rewardType as OrbReward ;
		nameTxt.text = OrbManager.Instance.orbsDefinition.GetLocalizedName ( _orbReward.orbColor, _orbReward.orbSize ) ;
		nameTxt.ArabicFix () ;
		value.text = "+" + _reward.quantity.ToString () ; }
	protected override void SetThumbnail () {
		base.SetThumbnail () ;
		OrbReward _orbReward = Reward.rewardType as OrbReward ;
		var downloaded = OrbManager.Instance.orbsDefinition.LoadPackTexture ( _orbReward.orbColor, _orbReward.orbSize ) ;
		// A null texture leaves the thumbnail as the base setup left it.
		if ( downloaded != null )
			thumbnail.TakeSnapshot ( downloaded, 1f ) ; } }
