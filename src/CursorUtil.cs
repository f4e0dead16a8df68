/*
 * Locks or frees the mouse cursor, keeping it hidden while locked and visible while free.
 */
using UnityEngine;

public class CursorUtil
{
    public static void ToogleCursor()
    {
        LockCursor(Cursor.lockState != CursorLockMode.Locked);
    }

    public static void LockCursor(bool val)
    {
        Cursor.lockState = val ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = Cursor.lockState == CursorLockMode.None;
    }
}
