/*
 * Plays a door animation once per round when the main player enters the trigger. The clip is found
 * under the current building's parent at "Animation/" plus the name of the first child of "path".
 * Each "game_battle_round_start" replays the clip and re-arms the trigger. Update switches off the
 * Animation component once a player-started play passes 90% of the clip.
 */
using UnityEngine;

public class CarDoorTrigger : MonoBehaviour
{
    private bool inited;
    private bool showAni;
    private string doorID;
    private UnityEngine.Animation ani;
    private bool canAni;

    private void Start()
    {
        //注册在父物体上的trigger，获得动画名
        doorID = this.transform.Find("path").GetChild(0).name;
        ani = global::졶.SceneManager.singleton.m_curBuilding.parent.Find("Animation/" + doorID).GetComponent<UnityEngine.Animation>();
        ani.playAutomatically = false;
        if (ani == null)
        {
            Debug.LogError("ani ======================================================== null ");
        }
        GameDispatcher.AddEventListener("game_battle_round_start", GameInit);
    }

    public void GameInit()
    {
        // Re-arms OnTriggerEnter, and canAni true keeps Update from disabling the component during
        // this round-start play.
        inited = false;
        if(ani!=null)
        {
            canAni = true;
            ani.enabled = true;
            ani.Play("Take 001");
        }
    }

    private void Update()
    {
        // canAni is false only after a trigger-started play, so only that play is cut off at a
        // normalizedTime of 0.9.
        if (ani["Take 001"].normalizedTime >= 0.9 && !canAni)
        {
            ani.enabled = false;
        }
    }

    private void GameReset()
    {
        GameDispatcher.AddEventListener("game_battle_round_start", GameInit);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == SGameSetting.LAYER_VALUE_MAIN_PLAYER)
        {
            // Stays blocked until the next GameInit resets inited, and it also waits until any
            // play in progress has finished.
            if(!ani.isPlaying && !inited)
            {
                canAni = false;
                inited = true;
                ani.wrapMode = WrapMode.Once;
                ani["Take 001"].wrapMode = WrapMode.Once;
                ani.Play("Take 001");
            }
        }
    }
}
