/*
 * Shakes an assigned camera transform along its local z axis. While shaking, the camera is set to
 * the shake offset, drifts back at recover units per second, and jumps out again once z reaches
 * zero. Setting isRunning starts or stops this and places the camera at the offset or at the
 * origin; disabling stops it.
 */
using UnityEngine;

namespace 졶 {

    public class MainPlayerCameraShaker : MonoBehaviour {

        public float shake = 0.2f;

        public float recover = 3.0f;

        private Transform _transMainPlayerCamera;

        /// <summary>
        /// Writing this field directly skips the position setup that the isRunning setter performs.
        /// </summary>
        public bool isShaking;

        void Start() {
        }

        void OnDisable() {
            isRunning = false;
        }

        public void SetCameraTransform(Transform cameraTransform) {
            _transMainPlayerCamera = cameraTransform;
            if (_transMainPlayerCamera == null) {
                Logger.Log("MainPlayerCameraShaker _transMainPlayerCamera is null");
            }
        }

        public bool isRunning {
            get { return isShaking; }
            set {
                isShaking = value;
                if (isShaking) {
                    if (_transMainPlayerCamera != null) {
                        _transMainPlayerCamera.localPosition = new Vector3(0, 0, shake);
                    }
                }
                else {
                    if (_transMainPlayerCamera != null) {
                        _transMainPlayerCamera.localPosition = Vector3.zero;
                    }
                }
            }
        }

        void Update() {
            if (isShaking) {
                // With the defaults 0.2 and 3.0, one cycle lasts about 0.2 / 3 ≈ 0.067 s, so the
                // camera jumps roughly fifteen times per second.
                if (_transMainPlayerCamera.localPosition.z <= 0) {
                    _transMainPlayerCamera.localPosition = new Vector3(0, 0, shake);
                }
                else {
                    _transMainPlayerCamera.localPosition -= new Vector3(0, 0, recover * Time.deltaTime);
                }
            }
        }
    }

}
