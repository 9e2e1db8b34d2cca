public class SelectionLevel
{
	public static int selectedWeaponCount;	// index into GameUI.guns
}
