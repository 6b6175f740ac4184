/// <summary>
/// Planet kinds, with Default as the zero value.
/// </summary>
public enum TPlanetKind
{
    Default,
    Clouds
}
