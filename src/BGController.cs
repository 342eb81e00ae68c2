// Plain stand-in for the game's background controller, the parent of the activity panels.
using UnityEngine;

public class BGController : MonoBehaviour
{
}
