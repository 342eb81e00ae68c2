// Plain stand-in for the game's item tip panel script.
using UnityEngine;

public class ItemTipPanel : MonoBehaviour
{
}
