/*
 * PlayerPrefs keys shared between scenes.
 */
public class ConstantIdentifiers
{
	// Index into GamePlayController.SelectedVehicles for vehicle levels.
	public const string Selected_Vehicle = "Selected_Vehicle";
}
