/*
 * Abstract base for replay modes. ReplayManager calls Prepare, then Start, then Stop or Skip, and
 * forwards messages to HandleProto.
 */
using UnityEngine;

/// <summary>
/// 回放基类
/// </summary>
public abstract class IReplay
{
    public abstract void Release();

    public abstract void Start();

    public abstract void Stop();

    public abstract void Prepare();

    public abstract void Skip();

    public abstract void HandleProto(object obj);
}
