// Plain stand-in for the game's new-function notices.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list of notice ids and exposes the most recently awakened component through a static
/// field.
/// </summary>
public class NewFunctionNoticeController : MonoBehaviour
{
    public static NewFunctionNoticeController Instance;

    public List<int> mNotices = new List<int>();

    void Awake()
    {
        // Each Awake overwrites this, so the last instance to wake wins.
        Instance = this;
    }

    public void ClearAll()
    {
        mNotices.Clear();
    }
}
