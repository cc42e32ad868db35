/// <summary>
/// The state of the current run and the money it can spend; the spendable amounts start from the saved ones.
/// </summary>
public static class GameData
{
	public static int GemsToSpend = PlayerData.Gems;
	public static int CoinsToSpend = PlayerData.Coins;

	public static int CharacterUsedOnRun;
	public static int BikeUsedOnRun;
	public static int BikeCostumeUsedOnRun;
	public static int CharacterCostumeUsedOnRun;
	public static int CurrentBikeCostume;

	public static GameState GameState;
	public static float PlayerTimer;
	public static TrackCell PlayerCurrentCell;
}
