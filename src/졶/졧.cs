using UnityEngine;

namespace 졶
{
    /// <summary>
    /// Receives the collider hits of a hero's character controller; HeroGravity hands them on.
    /// </summary>
    public interface 졧
    {
        void OnControllerColliderHit(ControllerColliderHit hit);
    }
}
