/*
 * Keeps a fast rigidbody from passing through building colliders and bounces it off them. After
 * Run, each FixedUpdate sphere-casts from the previous position to the current one against the
 * building mask; on the nearest hit it reflects the travel direction about the surface normal,
 * moves the object out along it, zeroes velocity and decays Speed. The next physics step applies
 * Speed along the new direction as a velocity change. The object needs a Rigidbody.
 */
using UnityEngine;

using System.Collections.Generic;

using Random = UnityEngine.Random;

public class PreventPenetrate : MonoBehaviour
{
    public float Speed;
    public float SpeedDecay = 0.2f;
    private float m_castRadius = 0.2f;
    private float m_range = 0.1f;
    public bool StopInTopPoint = false;
    float m_minSpeed = -1.0f;

    Vector3 m_direction;
    Vector3 m_lastPos;
    Vector3 m_contractPoint = Vector3.zero;
    Vector3 m_bouncePos;
    float m_contractRadius = 0.5f;

    int m_tickCount;
    bool m_bContract = false;
    bool m_bStart = false;

    Rigidbody m_rigidbody;
	void Start ()
	{
        // m_contractRadius approximates the object's size: a capsule's larger of radius and
        // height, a box's largest side, a sphere's radius, else 0.5, plus 0.1; a box of size
        // (1,2,0.5) gives 2.1.
        Collider collider = this.GetComponent<Collider>();
        if(collider is CapsuleCollider)
        {
            CapsuleCollider tCollider = collider as CapsuleCollider;
            m_contractRadius = tCollider.radius > tCollider.height ? tCollider.radius : tCollider.height;
        }
        else if(collider is BoxCollider)
        {
            BoxCollider tCollider = collider as BoxCollider;
            m_contractRadius = tCollider.size.x > tCollider.size.y ? tCollider.size.x : tCollider.size.y;
            m_contractRadius = m_contractRadius > tCollider.size.z ? m_contractRadius : tCollider.size.z;
        }
        else if(collider is SphereCollider)
        {
            SphereCollider tCollider = collider as SphereCollider;
            m_contractRadius = tCollider.radius;
        }

        m_contractRadius += 0.1f;
	}

    public void Run()
    {
        m_lastPos = this.transform.position;
        m_bStart = true;
        m_rigidbody = GetComponent<Rigidbody>();
        m_rigidbody.isKinematic = false;

    }

    public void Stop()
    {
        m_bStart = false;
    }

    void FixedUpdate()
    {
        if(!m_bStart)
        {
            return;
        }

        m_tickCount ++;
        // m_tickCount is reset to 0 at a bounce, so this fires exactly one step after it. Tracking
        // ends after this push only when Speed is at or below m_minSpeed.
        if (m_bContract && m_tickCount == 1)
        {
            m_bContract = false;
            GetComponent<Rigidbody>().AddForce(Speed * m_direction, ForceMode.VelocityChange); 

            if(Speed <= m_minSpeed)
            {
                m_bStart = false;
            }
        }

        if(Speed < 0.001f)
        {
            m_lastPos = this.transform.position;
            return;
        }

        Vector3 position = this.transform.position;
        Vector3 dirNormalize = Vector3.Normalize(position - m_lastPos);
        // Padding by m_range at both ends still catches contacts right at the previous or current
        // position.
        Vector3 startPoint = m_lastPos - dirNormalize * m_range;

        Vector3 endPoint = position + dirNormalize * m_range;
        float distance = Vector3.Distance(startPoint, endPoint);

        int castLayerMask = LayerUtil.GetBuildingLayerMask();
        RaycastHit[] raycastall = Physics.SphereCastAll(startPoint, m_castRadius, dirNormalize, distance, castLayerMask);
        List<RaycastHit> raycast = new List<RaycastHit>(raycastall);

        // Nearest hit first.
        raycast.Sort((a, b) =>
        {
            if(a.distance - b.distance < 0)
            {
                 return -1;
            }
            else
            {
                return 1;
            }
        });

        if(raycast.Count > 0)
        {
            RaycastHit t = raycast[0];

            // SphereCastAll gives a zero point for colliders already overlapping the start sphere;
            // those hits are ignored.
            if (t.point != Vector3.zero)
            {
                RaycastHit raycastHit = raycast[0];
                Vector3 normal = raycastHit.normal;
                if (raycast.Count >= 2)
                {
                    // With two or more hits the two nearest normals are averaged, so a corner
                    // bounces along their bisector.
                    normal = Vector3.Normalize(normal + raycast[1].normal);
                }


                Vector3 vec = m_contractPoint - raycastHit.point;
                // A contact within 0.1 of the previous one, or a step that moved under 0.1, is
                // skipped so the object does not bounce again off the same spot.
                if (vec.sqrMagnitude <= 0.01f)
                {
                    
                    m_lastPos = this.transform.position;
                    return;
                }

                Vector3 disToLast = m_lastPos - position;
                if (disToLast.sqrMagnitude <= 0.01f)
                {
                    m_lastPos = this.transform.position;
                    return;
                }

                if (StopInTopPoint)
                {
                    if (raycastHit.point.y >= raycastHit.collider.bounds.max.y)
                    {
                        m_bStart = false;
                        return;
                    }
                }

                m_contractPoint = raycastHit.point; 
                Speed *= SpeedDecay;

                Vector3 invert = Vector3.Normalize(m_lastPos - position);
                // Mirrors the incoming direction about the normal: moving (1,-1,0) onto a floor
                // with normal (0,1,0) gives (0.71,0.71,0), keeping x and flipping y.
                Vector3 velocity = Vector3.Dot(2.0f * normal, invert) * normal - invert;
                velocity.Normalize();
                m_direction = velocity;

                m_bouncePos = raycastHit.point + velocity * m_contractRadius;

                this.transform.position = m_bouncePos;

                m_rigidbody.velocity = Vector3.zero;

                m_bContract = true;
                m_tickCount = 0;
            }
        }

        m_lastPos = this.transform.position;
	}
}
