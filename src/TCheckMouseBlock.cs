/// <summary>
/// List of all block mouse checks
/// </summary>
public enum TCheckMouseBlock {
	/// <summary>
	/// All comes first, so it is zero and the default value.
	/// </summary>
	All,
	Igm,
	Options,
	Awards,
	Help,
	Credits,
	ChooseProfile,
	EnterName,
	Popup,
	Game,
	Result
	
}
