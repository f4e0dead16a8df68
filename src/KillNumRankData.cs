/*
 * Plain record for one kill-count ranking row: id, rank, kill count, HP fraction, name and score,
 * each a property over a private field.
 */
using DG.Tweening;
using System.Timers;
using UnityEngine;
public class KillNumRankData
{
    private int _id;
    private int _rank;
    private int _killNum;
    private float _curHpPercent;
    private string _name;
    private int _score;

    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    public int rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    public int killNum
    {
        get { return _killNum; }
        set { _killNum = value; }
    }
    public float curHpPercent
    {
        get { return _curHpPercent; }
        set { _curHpPercent = value; }
    }
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    public int score
    {
        get { return _score; }
        set { _score = value; }
    }
    /// <summary>
    /// Returns every value to zero and sets name to an empty string rather than null.
    /// </summary>
    public void reset()
    {
        id = 0;
        rank = 0;
        killNum = 0;
        curHpPercent = 0;
        name = "";
        score = 0;
    }
}
