using UnityEngine;

public class CenterOffset : MonoBehaviour
{
    public float m_offset_x;
    public float m_offset_y;
    public Vector3 m_center;
    // Use this for initialization
    void Start()
    {
        // Only x and y follow the offset, and z is set once here and never updated.
        m_center = new Vector3(this.transform.position.x + m_offset_x, this.transform.position.y + m_offset_y, this.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        m_center.x = this.transform.position.x + m_offset_x;
        m_center.y = this.transform.position.y + m_offset_y;
    }
}
