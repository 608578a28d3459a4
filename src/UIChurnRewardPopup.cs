/// <summary>
/// Shows the coins given to a player who comes back after a long break.
/// </summary>
public class UIChurnRewardPopup : TweenVisible
{
	public int coins;

	public void Show(int coins)
	{
		this.coins = coins;
		Show();
	}
}
