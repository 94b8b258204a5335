// Debug switches, all off for a release build
public class CHEATS {
	// play every chapter without its requirements
	public static bool allChaptersUnlocked = false;
}
