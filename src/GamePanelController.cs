// Plain stand-in for the game's in-game panel controller.
using UnityEngine;

public class GamePanelController : MonoBehaviour
{
}
