/*
 * Turns this object about its Y axis to a target yaw over a given time, taking the shorter way
 * round. TweenRot computes the signed angle and a degrees-per-second speed. Update rotates by
 * speed times smoothDeltaTime and trims the last step to land exactly on the angle. Update
 * callbacks run every moving frame and finish callbacks run at the end.
 */
namespace 졶 {
    using UnityEngine;

    public class RotTweener : MonoBehaviour {

        Transform _transform;

        private System.Action _onFinished;
        private System.Action _onUpdate;

        private float _speed;
        private float _angle;
        private float _rotated;

        public void TweenRot(float tweenTime, float targetEulerY) {
            if (tweenTime == 0) {
                Vector3 vv = _transform.eulerAngles;
                vv.y = targetEulerY;
                _transform.eulerAngles = vv;
                _isFinished = true;
                if (_onFinished != null) {
                    _onFinished();
                }
                return;
            }

            _isFinished = false;
            _rotated = 0;
            _angle = _calculateAngleBetweenToTargetEulerY(targetEulerY);
            // Speed keeps the sign of the angle, so negative angles turn the other way. For
            // example, 90 degrees over 0.5 s gives 180 degrees per second.
            _speed = _angle / tweenTime;
        }


        private float _calculateAngleBetweenToTargetEulerY(float targetEulerY) {
            // Wraps the difference into -180..180. Going from 350 to 10 gives -340, plus 360 is
            // 20, so a 20 degree turn.
            float delta = targetEulerY - _transform.eulerAngles.y;
            if (delta > 180f) {
                delta -= 360f;
            }
            if (delta < -180f) {
                delta += 360f;
            }
            return delta;
        }

        public void ResetFinished() {
            _onFinished = null;
        }

        /// <summary>
        /// Callbacks pile up across tweens until ResetFinished or ResetUpdate clears them.
        /// </summary>
        public void AddOnFinished(System.Action onFinish) {
            _onFinished += onFinish;
        }

        public void ResetUpdate() {
            _onUpdate = null;
        }

        public void AddOnUpdate(System.Action onUpdate) {
            _onUpdate += onUpdate;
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
            _isFinished = false;
        }

        void OnDisable() {
            Stop();
        }

        public void Stop() {
            _speed = 0;
            _angle = 0;
            _rotated = 0;
            _isFinished = true;
        }

        void Update() {
            if (_isFinished) {
                return;
            }

            float dt = Time.smoothDeltaTime * _speed;
            _rotated += dt;
            // Comparing magnitudes lets one check end turns in both directions.
            float abst = _rotated < 0 ? -_rotated : _rotated;
            float absa = _angle < 0 ? -_angle : _angle;
            if (abst >= absa) {
                // Removes the overshoot so the total equals _angle exactly. With angle 90, rotated
                // 85 and dt 10, rotated becomes 95 and dt is cut to 5.
                dt -= (_rotated - _angle);
                _isFinished = true;
            }

            // Rotate with three floats turns about the local Y axis.
            _transform.Rotate(0, dt, 0);
            // On the last frame, update callbacks run before finish callbacks.
            if (_onUpdate != null) {
                _onUpdate();
            }
            if (_isFinished) {
                if (_onFinished != null) {
                    _onFinished();
                }
            }
        }
    }

}
