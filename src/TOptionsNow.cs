/// <summary>
/// State of the options panel as s_Common.isOptionsNow holds it: 1 opening, 2 open, 3 closing, 0
/// closed. Only the open state is named.
/// </summary>
public enum TOptionsNow
{
    On = 2,
}
