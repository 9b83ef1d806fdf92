/*
 * Shows the saved equipped-skill icons in four read-only slots. It also hides or shows the fourth
 * slot depending on how many special-attack slots the profile has. CountJudge runs on Start and on
 * every enable, so the icons reflect PlayerPrefs each time the view appears. The BBS panel stays
 * hidden once its hide button has been clicked, because the click writes a PlayerPrefs key.
 */
using UnityEngine;

public class SelectedCount : MonoBehaviour
{
	private UserProfileManager user;
	public GameObject m_lastSelected;
	public GameObject m_lastDelButton;
	public GameObject m_NoOn;

	public Material[] m_material;					//图片正常状态
	public Texture[] m_texture;						//选中图片
	public Texture m_none;							//未选中图片
	public string[] m_skillId;						//选中技能ID
	public UIButton ClickHide;
	public GameObject BBS;							//视图Object
	// Use this for initialization
	void Start ()
	{
		// Existence of the key is all that counts here; the stored value is never read.
		CountJudge();
		ClickHide.SetValueChangedDelegate(BtnClick);

		//是否显示BBS
		if(PlayerPrefs.HasKey("isShowBBS1") )
		{
			BBS.SetActive(false);
		}
	}

	void OnEnable()
	{
		CountJudge();
	}

	public void BtnClick(IUIObject obj)
	{
		BBS.SetActive(false);
		PlayerPrefs.SetString("isShowBBS1","true");
	}

	//检测第四槽
	private void CountJudge()
	{
		// With fewer than four slots, the fourth icon and its delete button are hidden and the
		// "not available" object is shown.
		user = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();



		if(user.getTotalSpAttackSlot() < 4)
		{

			//第四槽显示
			m_lastSelected.SetActive(false);
			m_lastDelButton.SetActive(false);
			m_NoOn.SetActive(true);
		}
		else
		{
			m_lastSelected.SetActive(true);
			m_NoOn.SetActive(false);
		}

		//图标显示
		for( int i = 0; i < 4; i++)
		{

			// All four slots are always read, so m_material must hold four entries; an id that is
			// not in m_skillId leaves the texture unchanged.
			string id = PlayerPrefs.GetString("sp_slot" + i + "_id");
			if(id.Equals(string.Empty))
			{
				m_material[i].mainTexture = m_none;
			}
			else
			{
				for(int j = 0; j < m_skillId.Length; j++)
				{
					if(id.Equals(m_skillId[j]))
					{
						m_material[i].mainTexture = m_texture[j];
					}
				}
			}
		}
	}
}
