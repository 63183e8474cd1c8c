/*
 * Makes its object follow m_target each frame from a fixed bearing, easing toward a point set by
 * m_angle, m_dist and m_height.
 */
using UnityEngine;
using System;
using UnityStandardAssets.ImageEffects;

public class KCamera : MonoBehaviour
{
    GameObject m_goTarget;
    Transform m_targetTM;
    public Transform m_target;
    Transform m_tm;

    Vector3 m_pos;

    public float m_speed = 3.0f;
    public float m_height = 0.5f;
    public float m_angle = 35f;
    public float m_dist = 25.0f;

    void Awake()
    {
        // These override the field initializers, so speed starts at 5, not 3.
        m_height = 0.5f;
        m_dist = 25f;
        m_angle = 35f;
        m_speed = 5f;
        m_tm = gameObject.transform;
    }

    void Update()
    {
        if (null == m_target)
            return;

        if (null == m_goTarget)
        {
            m_goTarget = new GameObject("camera target");
	        m_targetTM = m_goTarget.transform;
        }

        m_targetTM.position = new Vector3(m_target.position.x, m_target.position.y + m_height, m_target.position.z);

        Vector3 vEuler = new Vector3(-m_angle, 135.0f, 0.0f);
        Quaternion qRot = Quaternion.Euler(vEuler);
        m_targetTM.rotation = qRot;

        // With angle 35 and yaw 135, forward is about (0.58, 0.57, -0.58); at dist 30 the camera
        // sits about 17 units along +x, up and along -z.
        m_pos = m_targetTM.position + m_targetTM.forward * m_dist;

        Vector3 dir = (m_targetTM.position - m_pos);
        dir.Normalize();

        // Each frame closes a fraction speed × deltaTime of the gap, e.g. 5 × 0.016 = 0.08.
        m_tm.position = Vector3.Lerp(m_tm.position, m_pos, m_speed * Time.deltaTime);
        m_tm.rotation = Quaternion.Lerp(m_tm.rotation, Quaternion.LookRotation(dir), m_speed * Time.deltaTime);
    }
}
