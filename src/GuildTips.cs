// Plain stand-in for the game's guild tip panel script.
using UnityEngine;

public class GuildTips : MonoBehaviour
{
    public enum GuildType
    {
        None,
        LeaveFB,
    }

    public GuildType mType;
}
