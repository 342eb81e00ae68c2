// Plain stand-in for the game's task data: it holds the task data and labels the teardowns clear.
using System.Collections.Generic;
using UnityEngine;

public class XmlDataParse : MonoBehaviour
{
    public class TaskLabelData
    {
        public List<string> mLabels = new List<string>();

        public void ClearLabels()
        {
            mLabels.Clear();
        }
    }

    public static XmlDataParse mInstance;
    public static bool mIsFirstOpenTask = true;

    public TaskLabelData taskLabelData = new TaskLabelData();
    public List<int> mTaskData = new List<int>();
    public bool mTaskPanelOpen;

    void Awake()
    {
        mInstance = this;
    }

    public void CleanData()
    {
        mTaskData.Clear();
    }

    public void TaskButtonClick()
    {
        mTaskPanelOpen = !mTaskPanelOpen;
    }
}
