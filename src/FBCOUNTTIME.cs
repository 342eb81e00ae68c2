// Plain stand-in for the game's dungeon countdown panel script.
using UnityEngine;

public class FBCOUNTTIME : MonoBehaviour
{
    public GameObject TimeAnchor;
}
