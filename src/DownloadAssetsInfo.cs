/*
 * Combines finished downloads and the active request's progress into one 0–1 fraction: 2 of 4 done
 * and halfway through the third gives 0.625.
 */
using UnityEngine;

public class DownloadAssetsInfo
{
    public WWW www;
    public int loadedCount;
    public int maxCount;

    public float Progress
    {
        get
        {
            float progress = (float)loadedCount / maxCount;
            if (null != www) progress += (1f / maxCount) * www.progress;
            return Mathf.Clamp01(progress);
        }
    }
}
