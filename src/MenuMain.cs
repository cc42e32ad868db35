/// <summary>
/// What the main menu keeps for the whole session.
/// </summary>
public static class MenuMain
{
	/// <summary>
	/// Set once the main menu has shown its loading bar.
	/// </summary>
	public static bool ShownMenuBefore;
}
