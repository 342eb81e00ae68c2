// Plain stand-in for the game's chat: it holds the chat items the teardowns clear.
using System.Collections.Generic;
using UnityEngine;

public class ChatMessage : MonoBehaviour
{
    public static bool isChangItem;

    public List<string> ItemList = new List<string>();
}
