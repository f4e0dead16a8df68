/*
 * Toggles two glow nodes on a rocket muzzle, one for own-side heroes and one for enemies, as
 * LaserSkill chooses. Awake finds the own-side node as a direct child and the enemy node by deep
 * search, hiding only the own-side one.
 */
using UnityEngine;
using UnityEngine.UI;

public class RocketPos : MonoBehaviour {
    private GameObject RedLightNode;
    private GameObject BlueLightNode;
    private void Awake()
    {
        RedLightNode = this.gameObject.transform.Find("guangqiu").gameObject;
        ExtendFuncHelper.TrySetActive(RedLightNode, false);
        BlueLightNode = GameObjectHelper.FindChildByTraverse(transform, "guangqiu_enemy", false).gameObject;
    }

    public void ShowGuang()
    {
        ExtendFuncHelper.TrySetActive(RedLightNode, true);
    }

    public void HideGuang()
    {
        ExtendFuncHelper.TrySetActive(RedLightNode, false);
    }

    public void ShowGuangEnemy()
    {
        ExtendFuncHelper.TrySetActive(BlueLightNode, true);
    }

    public void HideGuangEnemy()
    {
        ExtendFuncHelper.TrySetActive(BlueLightNode, false);
    }
}
