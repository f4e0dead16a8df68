/*
 * Moves this object in a straight line at constant speed to a fixed point over a given time.
 * TweenPos records the end point, direction, distance and speed. Update advances by speed times
 * smoothDeltaTime and runs update callbacks each step; on covering the distance it snaps to the
 * end point and runs finish callbacks. ClientStop freezes movement for a while through a
 * TimerManager timeout without losing progress.
 */
namespace 졶 {
    using UnityEngine;

    public class SimplePosTweener : MonoBehaviour {

        Transform _transform;

        private System.Action _onFinished;
        private System.Action _onUpdate;

        private Vector3 _tVec;
        private Vector3 _dir;
        private float _speed;
        private float _distance;
        private float _moved;

        public void TweenPos(float tweenTime, Vector3 targetPos) {
            // Zero time, or already standing on the target, finishes at once. Unity's Vector3
            // equality has a small tolerance, so points that close also count, which keeps a zero
            // distance out of the normalisation below.
            if (tweenTime == 0 || _transform.position == targetPos) {
                _isFinished = true;
                _transform.position = targetPos;
                if (_onFinished != null) {
                    _onFinished();
                }
                return;
            }
            _isFinished = false;
            _moved = 0;
            _tVec = targetPos;
            _distance = Vector3.Distance(_transform.position, targetPos);
            // For example, 6 units in 3 s gives 2 units per second, so the move ends after about 3
            // s of smoothDeltaTime.
            _speed = _distance / tweenTime;
            _dir = Vector3.Normalize(targetPos - _transform.position);
        }

        /// <summary>
        /// Callbacks pile up across tweens until cleared here or in ResetUpdate.
        /// </summary>
        public void ResetFinished() {
            _onFinished = null;
        }

        public void ResetUpdate() {
            _onUpdate = null;
        }

        public void AddOnFinished(System.Action onFinish) {
            _onFinished += onFinish;
        }

        public void AddOnUpdate(System.Action onUpdate) {
            _onUpdate += onUpdate;
        }

        private int _clientTimerID = -1;
        private bool _isClientStopping = false;

        /// <summary>
        /// Repeated calls cancel the earlier timer, so the freeze ends time seconds after the
        /// latest call, when _ClientStoped clears the flag.
        /// </summary>
        public void ClientStop(float time) {
            _isClientStopping = true;
            if (-1 != _clientTimerID) {
                TimerManager.RemoveTimeOut(_clientTimerID);
            }
            _clientTimerID = TimerManager.SetTimeOut(time, _ClientStoped, false);
        }

        public bool isFinished
        {
            get { return _isFinished; }
        }

        private bool _isFinished = true;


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

        /// <summary>
        /// Resets movement and the pause flag and cancels any pending pause timer; callbacks stay
        /// attached.
        /// </summary>
        public void Stop() {
            _tVec = Vector3.zero;
            _dir = Vector3.zero;
            _speed = 0;
            _distance = 0;
            _moved = 0;
            _isFinished = true;
            _isClientStopping = false;
            if (-1 != _clientTimerID) {
                TimerManager.RemoveTimeOut(_clientTimerID);
            }
        }


        void Update() {
            // While paused, _moved does not grow, so travel resumes where it stopped and the tween
            // ends later than planned.
            if (_isClientStopping) {
                return;
            }
            if (isFinished) {
                return;
            }

            float dt = Time.smoothDeltaTime*_speed;
            _moved+=dt;
            // On the finishing frame the object snaps to _tVec and returns before update callbacks
            // run, so only the finish callbacks see it.
            if(_moved>=_distance){
                _isFinished = true;                
                
                _transform.position = _tVec;
                if (_onFinished != null) {
                    _onFinished();
                }
                return;
            }
            _transform.position +=_dir*dt;
            if (_onUpdate != null) {
                _onUpdate();
            }
        }
		
		void _ClientStoped() {
            TimerManager.RemoveTimeOut(_clientTimerID);
            _clientTimerID = -1;
            _isClientStopping = false;
		}

    }

}
