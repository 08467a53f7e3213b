/// <summary>
/// Pairs a reward id with a threshold; isInRange is true only for rolls strictly below randVal.
/// </summary>
public class RandomRewardsData {

	public GameIds gameID = GameIds.Ico_Coins;
	public int randVal = 1000;
	
	public RandomRewardsData(GameIds id, int max) {
		this.gameID = id;
		this.randVal = max;
	}

	public bool isInRange(int randomValue) {
		if(randomValue < randVal) return true;
		return false;
	}
}
