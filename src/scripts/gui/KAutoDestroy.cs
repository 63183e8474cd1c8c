using UnityEngine;

public class KAutoDestroy : MonoBehaviour
{
    public float m_destroyTime = 2.5f;

    // Update is called once per frame
    void Update()
    {
        // Counts down in scaled time, so it stops while Time.timeScale is 0.
        m_destroyTime -= Time.deltaTime;
        if (m_destroyTime <= 0f)
        {
            Destroy(this.gameObject);
        }
    }
}
