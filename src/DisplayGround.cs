// Plain stand-in for the game's ground display.
using UnityEngine;

public class DisplayGround : MonoBehaviour
{
    public bool isingame;
}
