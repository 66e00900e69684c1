/*
 * Gameplay settings: the game's level count, which the main menu stores as TotalLevels, and the
 * level-selection button style that SelectionSceneButtons shows.
 */
public class MASHGameplaySettings
{
	public const int TotalLevels = 4;
	public static int ButtonsTypeInLevelSelectionIndex = 0;

	public static int getButtonsTypeInLevelSelectionIndex ()
	{
		return ButtonsTypeInLevelSelectionIndex;
	}
}
