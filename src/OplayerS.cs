// Plain stand-in for the game's other-player system.
using System.Collections.Generic;

/// <summary>
/// Static other-player state. OpenOtherPlayer stores only show, and CloseAllPanel empties
/// mOpenPanels.
/// </summary>
public static class OplayerS
{
    public static bool mShowOtherPlayer = true;
    public static List<int> mOpenPanels = new List<int>();

    public static void OpenOtherPlayer(bool show, bool force)
    {
        mShowOtherPlayer = show;
    }

    public static void CloseAllPanel()
    {
        mOpenPanels.Clear();
    }
}
