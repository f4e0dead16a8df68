/*
 * Moves this object in a straight line at constant speed, either to a point or to a target
 * Transform plus an offset. When tracking a Transform it re-aims every 0.1 seconds. TweenPos
 * stores direction, speed and distance; Update advances by speed times smoothDeltaTime until the
 * distance is covered, then snaps to the end point and runs the finish callbacks. ClientStop
 * pauses movement for a time through TimerManager, and Stop or disabling resets the state.
 */
using System;
using UnityEngine;

public class PosTweener : MonoBehaviour {

	Transform _transform;

	Transform _target;
	Vector3 _offset;
	Action _onFinished;

	Vector3 _tVec;
	Vector3 _dir;
	float _speed;
	float _distance;
	float _moved;

	public Action onFinished{
		get {return _onFinished;}
	}
	/// <summary>
	/// 时间设置为0 效果同立即执行
	/// </summary>
	/// <param name="tweenTime">Tween time.</param>
	/// <param name="target">Target transform.</param>
	/// <param name="offset">The offset.</param>
	public void TweenPos(float tweenTime, Transform target, Vector3 offset = default(Vector3)){
		// Zero time jumps straight to target plus offset, drops tracking and runs the callbacks at
		// once.
		if(tweenTime == 0) {
			_isFinished = true;
			_target = null;
			_transform.position = target.position + offset;
			_localTween = 0f;
			if(_onFinished != null) {
				_onFinished();
			}
			return;
		}
		_target = target;
		_localTween = tweenTime;
		_offset = offset;
		// Stores the target and remaining time, then starts a point tween toward where the target
		// is now; Update repeats this as the target moves.
		TweenPos (_localTween,_target.position + offset);
	}
	
	public void TweenPos(float tweenTime, Vector3 targetPos){
		if(tweenTime == 0) {
			_isFinished = true;
			_transform.position = targetPos;
			if(_onFinished != null) {
				_onFinished();
			}
			return;
		}
		_isFinished = false;
		_moved = 0f;
		_tVec = targetPos;
		_distance = Vector3.Distance(_transform.position,targetPos);
		// Speed is set so the current distance takes tweenTime, e.g. 10 units over 2 s gives 5
		// units per second. If the object is already at targetPos, both values are zero and the
		// next Update finishes at once.
		_speed = _distance/tweenTime;
		_dir = Vector3.Normalize(_tVec-_transform.position);
	}
	
	/// <summary>
	/// Callbacks added through AddOnFinished pile up and stay attached across tweens until cleared
	/// here.
	/// </summary>
	public void ResetFinished(){
		_onFinished = null;
	}
	
	public void AddOnFinished(Action onFinish){
		_onFinished += onFinish;
	}

	public bool isFinished {
		get { return _isFinished; }
	}

	bool _isFinished = true;

    const float interval = 0.1f;
    float _localTween = 0f;//如果追踪一个物体的话
    float _preUpdateTime = 0f;

    int _clientTimerID = -1;
	bool _isClientStopping = false;
	
	public void ClientStop(float time) {
		_isClientStopping = true;
		if(-1 != _clientTimerID) {
			TimerManager.RemoveTimeOut(_clientTimerID);
		}
		// A new call cancels any pending timer, so the pause ends time seconds after the latest
		// call.
		_clientTimerID = TimerManager.SetTimeOut(time, _ClientStoped, false);
	}
	
	void _ClientStoped() {
        TimerManager.RemoveTimeOut(_clientTimerID);
        _clientTimerID = -1;
        _isClientStopping = false;
	}


	void Awake() {
		_transform = transform;
	}
	
	void OnEnable() {
		_transform = transform;
		_isFinished = true;
		_isClientStopping = false;
	}

	void OnDisable() {
		Stop();
	}

	public void Stop() {
		_tVec = Vector3.zero;
		_dir = Vector3.zero;
		_speed = 0f;
		_distance = 0f;
		_moved = 0f;
        _target = null;
        _localTween = 0f;
        _isFinished = true;
		_isClientStopping = false;
		if(-1 != _clientTimerID) {
			TimerManager.RemoveTimeOut(_clientTimerID);
		}
	}

	void Update() {
		if(_isClientStopping){
			return;
		}
		if(isFinished) {
			return;
		}
        if(_target != null) {
			// Elapsed time collects in _preUpdateTime. Once it reaches 0.1 s, it is subtracted
			// from the remaining time and the tween restarts toward the target's new position. For
			// example, with 2 s left, after 0.1 s the tween re-aims with 1.9 s and recomputes
			// speed from the new distance.
			if((_preUpdateTime += Time.smoothDeltaTime) >= interval) {
				_localTween -= _preUpdateTime;
				_preUpdateTime = 0;
				// When the remaining time hits zero, the re-aim call gets 0 and snaps onto the
				// target, which ends the tween.
				if(_localTween < 0f) {
					_localTween = 0f;
				}
				TweenPos(_localTween,_target,_offset);
				return;
			}
        }
	float dt = Time.smoothDeltaTime*_speed;
		_moved+=dt;
		// Snapping to the stored end point hides any overshoot from the last step.
		if(_moved>=_distance){
			_isFinished = true;

			_transform.position = _tVec;
			if(_onFinished != null) {
				_onFinished();
			}
			return;
		}
		_transform.position +=_dir*dt;
	}

}
