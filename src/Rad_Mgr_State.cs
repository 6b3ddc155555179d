/// <summary>
/// The radial menu's state; it fades in when opened.
/// </summary>
public enum Rad_Mgr_State {
	FADE_IN
}
