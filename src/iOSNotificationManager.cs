/*
 * Declares a MonoBehaviour whose only member is the constant IS_ACTIVE, equal to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ios推送类
/// </summary>
public class iOSNotificationManager : MonoBehaviour
{
    public const int IS_ACTIVE = 1;
}
