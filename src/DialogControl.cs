using UnityEngine;

public class DialogControl : MonoBehaviour {

	public SpriteRenderer m_SpriteRenderer;
	public UIButton m_close;

	public void SetDialogText(string text)
	{
	}

	/// <summary>
	/// Plays the close sound before destroying the whole dialog object.
	/// </summary>
	public void Close(IUIObject button)
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_10") as AudioClip);
		
		Destroy(gameObject);
	}
	
	// Use this for initialization
	void Start () {
		m_close.SetValueChangedDelegate(Close);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
