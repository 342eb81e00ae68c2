// Plain stand-in for the game's shortcut bar, which holds the new-function tip.
using UnityEngine;

public class ShortcutBar : MonoBehaviour
{
    public NewFunctionTip NewFunctionTip;
}
