using UnityEngine;

public class Datou : MonoBehaviour
{
    public float headSize = 1;
    Transform _head;

    // Use this for initialization
    void Start()
    {
        _head = ExtendFuncHelper.Find2(transform, "Bip_Head", true);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Multiplies the current scale every frame, so it compounds unless animation resets it.
        _head.localScale *= headSize;        
    }
}
