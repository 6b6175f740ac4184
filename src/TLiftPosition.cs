/// <summary>
/// Two lift positions, with Bottom as the zero default.
/// </summary>
public enum TLiftPosition
{
    Bottom,
    Top,
}
