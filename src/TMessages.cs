/*
 * A serializable set of nine message dialog GameObjects. Its fields follow the nine TMessageName
 * members in the same order.
 */
using UnityEngine;

[System.Serializable]
public struct TMessages
{
    public GameObject exitGame;
    public GameObject iGM_ExitToMap;
    public GameObject iGM_Replay;
    public GameObject iGM_ExitToMenu;
    public GameObject deleteProfile;
    public GameObject profilesCount;
    public GameObject profileName;
    public GameObject profileEmpty;
    public GameObject noProfiles;
}
