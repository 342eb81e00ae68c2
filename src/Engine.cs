using System.Collections.Generic;
using UnityEngine;

//UIMsgReceive.cs uses TaskType without the Engine namespace
public enum TaskType
{
    UI,
    MAP,
}

namespace Engine
{
    public delegate void LoadCallback(UnityEngine.Object prefab, object param);

    public class AssetInfo
    {
        public string path;
        public TaskType taskType;
        public LoadCallback callback;
        public object param;

        public AssetInfo(string path, TaskType taskType, LoadCallback callback, object param)
        {
            this.path = path;
            this.taskType = taskType;
            this.callback = callback;
            this.param = param;
        }
    }
}

namespace Engine.Utility
{
    /// <summary>
    /// Loads the queued prefabs, one a frame, and hands each with its param to the job's callback.
    /// </summary>
    public class AssetLoader
    {
        readonly List<AssetInfo> mJobs = new List<AssetInfo>();

        public void AddJob(AssetInfo info)
        {
            mJobs.Add(info);
        }

        public void ClearJob(TaskType taskType)
        {
            mJobs.RemoveAll(job => job.taskType == taskType);
        }

        public void Update()
        {
            if (mJobs.Count == 0)
                return;
            AssetInfo job = mJobs[0];
            mJobs.RemoveAt(0);
            job.callback(Resources.Load(job.path), job.param);
        }
    }
}
