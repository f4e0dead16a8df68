using System;
using UnityEngine;

namespace 졶
{
    /// <summary>
    /// Bullet fire settings under the field names some weapons and skills use
    /// (see SBulletManager.BulletFireParam).
    /// </summary>
    public class 젡 : SBulletManager.BulletFireParam
    {
        public Vector3 졸좈 { get { return firePos; } set { firePos = value; } }

        public Vector3 졸젗 { get { return fireDir; } set { fireDir = value; } }

        public int 졸져 { get { return missleIndex; } set { missleIndex = value; } }

        public int 졸접 { get { return skillId; } set { skillId = value; } }

        /// <summary>How long the shot was charged.</summary>
        public float 졸졏 { get { return flyTime; } set { flyTime = value; } }

        /// <summary>Run once when the bullet lands.</summary>
        public Action 졸젳 { get { return updatePos; } set { updatePos = value; } }

        /// <summary>Whether the shooter is an enemy of the local player.</summary>
        public bool 졸졹;
    }
}
