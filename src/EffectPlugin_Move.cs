/*
 * Pushes the object along its own forward axis at speed units per second once Play is called,
 * until either timeOut seconds pass or the summed step length reaches distance. It then stops, and
 * only when a callback was set does it disable itself and invoke that callback.
 */
using UnityEngine;

public class EffectPlugin_Move : MonoBehaviour
{
    public float timeOut;
    public float distance;
    public float speed;
    bool canMove;
    System.Action onComplete;
    float tmpDistance;
    float _time;
    Transform trans;

	// Use this for initialization
	void Start ()
    {
        trans = this.gameObject.transform;
    }

    public void Reset()
    {
        onComplete = null;
    }

    public void Play()
    {
        canMove = true;
        tmpDistance = 0;
        _time = 0;
        this.enabled = true;
    }

    public void Stop()
    {
        canMove = false;
        this.enabled = false;
    }

    public void SetMoveCompleteCallBack(System.Action funCallBack)
    {
        onComplete = funCallBack;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!canMove)
            return;

        _time += Time.deltaTime;
        float offset = Time.deltaTime * speed;
        tmpDistance += offset;
        // The step that reaches distance is counted but not applied, so the object halts just
        // short of it.
        if (_time > timeOut || tmpDistance >= distance)
        {
            canMove = false;
            if(onComplete != null)
            {
                this.enabled = false;
                onComplete();
            }
            return;
        }
        trans.position += trans.forward * offset;
    }
}
