// Plain stand-in for the game's panel exit button: it keeps which panel it closes.
using UnityEngine;

public class GamePanelOut : MonoBehaviour
{
    public enum PanelName
    {
        NONE,
        QUITKAIFU,
        QUITOFFLINEPANEL,
        QUITRECHARGEACTIVITY,
    }

    public PanelName OutTarget;
}
