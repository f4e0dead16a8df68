/*
 * Each frame copies the main camera's x and y Euler angles onto this object, keeping its own z
 * roll, so it faces along the camera's view.
 */
using UnityEngine;



public class MonoBillBoard : MonoBehaviour
{
    Transform m_trans = null;


    void Awake()
    {
        m_trans = this.transform;
    }

    void Update()
    {
        if (Camera.main != null)
        {
            Vector3 angle = Camera.main.transform.eulerAngles;

            Vector3 curAngle = m_trans.eulerAngles;

            curAngle.x = angle.x;
            curAngle.y = angle.y;

            m_trans.eulerAngles = curAngle;
        }
    }
}
