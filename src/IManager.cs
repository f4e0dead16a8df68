/*
 * Contract for managers: Release, Reset and Update, each taking no arguments and returning
 * nothing.
 */
using UnityEngine;

public interface IManager
{
    void Release();
    void Reset();
    void Update();
}
