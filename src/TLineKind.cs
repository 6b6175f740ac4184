/// <summary>
/// List of line rendering kinds
/// </summary>
public enum TLineKind {
	/// <summary>
	/// Default is zero, the value an unset TLineKind field holds.
	/// </summary>
	Default,
	Water
}
