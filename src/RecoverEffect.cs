/*
 * Shows a floating "+N" number, for example SetCover(25) gives "+25", and keeps it readable when a
 * parent is mirrored.
 */
using UnityEngine;

public class RecoverEffect : MonoBehaviour {

    public TextMesh m_textMesh;
    public float m_Scale_x;

    void Disappear()
    {
        Destroy(this.gameObject);
    }

    public void SetCover(int cover)
    {
        m_textMesh.text = "+" + cover.ToString();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A negative world x scale means an ancestor is flipped; negating the local x cancels it,
        // so the text is not shown mirrored.
        if (this.transform.lossyScale.x<0f)
        {
            this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
        }
	}
}
