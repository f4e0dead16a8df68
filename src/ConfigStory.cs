/*
 * Defines story step rows and gathers the steps of one story for playback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ConfigStoryLine
{
    public int ID;
    public int StoryID;
    public string Action;
    public string ActionParam;
    public string Sound;
}


public class ConfigStory : ConfigBase<ConfigStoryLine>
{
    public ConfigStory() : base("ID") { }

    public Queue<ConfigStoryLine> GetStoryCommand(int storyID)
    {
        var resultQueue = new Queue<ConfigStoryLine>();
        // Rows are enqueued in table order, so dequeuing follows that order; an unknown story
        // gives an empty queue.
        for(int i = 0, imax = m_dataArr.Length; i < imax; ++i)
        {
            var item = m_dataArr[i];
            if(item.StoryID == storyID)
            {
                resultQueue.Enqueue(item);
            }
        }

        return resultQueue;
    }
}
