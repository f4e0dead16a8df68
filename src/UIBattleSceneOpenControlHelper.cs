using UnityEngine;

/// <summary>
/// Put on the boot object once a battle scene has loaded: when the player leaves the battle
/// scene it hands the mouse cursor back to the UI and removes itself until the next battle.
/// </summary>
public class UIBattleSceneOpenControlHelper : MonoBehaviour
{
    private void OnEnable()
    {
        GameDispatcher.AddEventListener("game_exit_battle_scene", OnExitBattleScene);
    }

    private void OnDisable()
    {
        GameDispatcher.RemoveEventListener("game_exit_battle_scene", OnExitBattleScene);
    }

    private void OnExitBattleScene()
    {
        CursorUtil.LockCursor(false);
        Destroy(this);
    }
}
