/// <summary>
/// Fade flag of the menu and map screens, cast to int into isMMFadeNow and isMapFadeNow. Off is
/// zero, so a cleared flag reads as Off.
/// </summary>
public enum TFadeNow
{
    Off,
    On,
}
