using UnityEngine;

/// <summary>
/// Keeps this camera's orthographic size equal to the UI camera's, so guide-layer objects line up
/// with the UI they cover.
/// </summary>
public class GuideCamera : MonoBehaviour {

    public Camera m_UICamera;

	// Use this for initialization
	void Start () {
        camera.orthographicSize = m_UICamera.orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame so any later change to the UI camera's size is copied as well.
        if (camera.orthographicSize != m_UICamera.orthographicSize)
        {
            camera.orthographicSize = m_UICamera.orthographicSize;
        }
	}
}
