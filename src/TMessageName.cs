/// <summary>
/// Names of message dialogs, declared in the same order as the fields of TMessages.
/// </summary>
public enum TMessageName
{
    ExitGame,
    IGM_ExitToMap,
    IGM_Replay,
    IGM_ExitToMenu,
    DeleteProfile,
    ProfilesCount,
    ProfileName,
    ProfileEmpty,
    NoProfiles
}
