/// <summary>
/// The rider's gameplay state, as the run sets it.
/// </summary>
public enum PlayerState
{
	Running,
	OnHill,
	MegaRamp,
	Halfpipe,
	BoostHelicopter,
	BoostHelicopterStart,
	Flying,
	DeathRocket,
	Grinding,
	Dead
}

public enum GameState
{
	Menu,
	Pause,
	Playing
}

public enum enCellType
{
	Normal,
	Mega_Ramp
}

public enum SpendingResult
{
	SUCCESS,
	NOT_ENOUGH
}

public enum AVMsgBoxType
{
	OK,
	YES_NO
}

public enum AVMsgBoxResponse
{
	YES,
	NO,
	OK
}

public enum CutsceneCameraTransform
{
	AGR2_MAINMENU
}
