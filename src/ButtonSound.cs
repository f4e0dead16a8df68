using UnityEngine;

/// <summary>
/// Button click sounds go through PlayUISoundAction, which SoundManager hooks to its UI service.
/// </summary>
public class ButtonSound : MonoBehaviour
{
    public static System.Action<string> PlayUISoundAction;
}
