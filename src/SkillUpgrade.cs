/*
 * Fills and opens a skill upgrade dialog for the skill item this script sits on. Awake caches text
 * and icon components from the shared dialog and from this item. ShowUpgradeWindow reads the
 * item's level and looks up the skill row named by the parent object in UserFile's skill table.
 * Below the max level it writes the current and next values, the cost and the icons into the
 * dialog, passes the target level to ResearchControl, then fades in the background and scales the
 * dialog. GetValue formats a skill's shown value by its SkillType.
 */
using UnityEngine;

public class SkillUpgrade : MonoBehaviour 
{
	/// <summary>
	/// Length in seconds of the background fade and the dialog scale animation, shared by every
	/// instance.
	/// </summary>
	public static float time = 0.6f;
	public Transform upgradeWindow;
	public GameObject researchControl;
	private ResearchControl skillUpControl;
	public GameObject		dialogBG;
	
	private string currentSkillId;
	private string nextSkillId;
	private string maxLv;
	
	private SpriteText currentLv;
	private SpriteText upgradeLv;
	private SpriteText currentATK;
	private SpriteText upgradeATK;
	private SpriteText skillCDTime;
	private SpriteText expenditure;
	private MeshRenderer skillIcon;
	private MeshRenderer skillType;
	private MeshRenderer currentSkillIcon;
	private MeshRenderer currentSkillType;
	
	/// <summary>
	/// Public, but Awake overwrites both with this item's own level and attack texts.
	/// </summary>
	public SpriteText itemCurrentLv;
	public SpriteText itemCurrentATK;
	
	private Vector3 originalScale;
	
	// Use this for initialization
	void Awake () 
	{
		skillUpControl = researchControl.GetComponent<ResearchControl>();
		
		// These lookups rely on exact child names. A missing child makes FindChild return null, so
		// GetComponent throws.
		currentLv = upgradeWindow.FindChild("SkillLv").FindChild("Current").GetComponent <SpriteText>();
		upgradeLv = upgradeWindow.FindChild("SkillLv").FindChild("After").GetComponent <SpriteText>();
		currentATK = upgradeWindow.FindChild("SkillATK").FindChild("Current").GetComponent <SpriteText>();
		upgradeATK = upgradeWindow.FindChild("SkillATK").FindChild("After").GetComponent <SpriteText>();
		skillCDTime = upgradeWindow.FindChild("SkillCD").FindChild("lab").GetComponent <SpriteText>();
		expenditure = upgradeWindow.FindChild("ExpenditureBG").FindChild("lab").GetComponent <SpriteText>();
		skillIcon = upgradeWindow.FindChild("SkillIcon").GetComponent<MeshRenderer>();
		skillType = upgradeWindow.FindChild("SkillATK").FindChild("SkillType").GetComponent<MeshRenderer>();
		currentSkillIcon = transform.FindChild("SkillPic").GetComponent<MeshRenderer>();
		currentSkillType = transform.FindChild("SkillATK").FindChild("SkillType").GetComponent<MeshRenderer>();
		
		itemCurrentLv = transform.FindChild("SkillLv").FindChild("Current").GetComponent<SpriteText>();
		itemCurrentATK = transform.FindChild("SkillATK").FindChild("ATK").GetComponent<SpriteText>();
	}
	
	void Start()
	{
		// Saved once. Each opening resets the dialog to this scale before it animates.
		originalScale = upgradeWindow.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Type 1 returns the Image field as it is. Types 2, 3 and 5 add a percent sign to Parameter1,
	/// type 4 adds a seconds unit, and type 6 returns Parameter1 bare. Any other type gives an
	/// empty string.
	/// </summary>
	public static string GetValue(string id)
	{
		string value = string.Empty;
		string skillType = UserFile.Instance.ReadString(id, "SkillType", UserFile.Instance.m_hasSkillDicContent);
		
		switch(skillType)
		{
			case "1":
					value = UserFile.Instance.ReadString(id, "Image", UserFile.Instance.m_hasSkillDicContent);
					break;
			case "2":
					value = UserFile.Instance.ReadString(id, "Parameter1", UserFile.Instance.m_hasSkillDicContent)+"%";
					break;
			case "3":
					value = UserFile.Instance.ReadString(id, "Parameter1", UserFile.Instance.m_hasSkillDicContent)+"%";
					break;
			case "4":
					value = UserFile.Instance.ReadString(id, "Parameter1", UserFile.Instance.m_hasSkillDicContent)+"秒";
					break;
			case "5":
					value = UserFile.Instance.ReadString(id, "Parameter1", UserFile.Instance.m_hasSkillDicContent)+"%";
					break;
			case "6":
					value = UserFile.Instance.ReadString(id, "Parameter1", UserFile.Instance.m_hasSkillDicContent);
					break;
		}
		
		return value;
	}
	
	void ShowUpgradeWindow()
	{
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_9") as AudioClip);
		
		// The level comes from the item's shown text, so it and MaxLv must both parse as integers
		// or int.Parse throws.
		var currentLv = transform.FindChild("SkillLv").FindChild("Current").GetComponent <SpriteText>().Text;
		
		// The parent object's name serves as the skill id and table key.
		currentSkillId = transform.parent.name.ToString();
		
		var maxLv = UserFile.Instance.ReadString(currentSkillId, "MaxLv", UserFile.Instance.m_hasSkillDicContent);

		// For example, level 3 of max 5 shows 3 → 4 and reads NextID to get the next row. At the
		// max level nothing opens.
		if (int.Parse(currentLv) < int.Parse(maxLv))
		{
			nextSkillId = UserFile.Instance.ReadString(currentSkillId, "NextID", UserFile.Instance.m_hasSkillDicContent);
		
			this.currentLv.Text = currentLv;
			this.upgradeLv.Text = (int.Parse(currentLv) + 1).ToString();
			this.currentATK.Text = GetValue(currentSkillId);
			this.upgradeATK.Text = GetValue(nextSkillId);
			this.skillCDTime.Text = "技能CD缩短到"+UserFile.Instance.ReadString(nextSkillId, "CDTime", UserFile.Instance.m_hasSkillDicContent)+"秒啦!";
		
			// The cooldown row is hidden when the next row keeps the same CDTime. The attack row
			// is hidden when both formatted values match.
			if(int.Parse(UserFile.Instance.ReadString(currentSkillId, "CDTime", UserFile.Instance.m_hasSkillDicContent)) == int.Parse(UserFile.Instance.ReadString(nextSkillId, "CDTime", UserFile.Instance.m_hasSkillDicContent)))
			{
					skillCDTime.transform.parent.gameObject.SetActive(false);
			}
			else
			{
					skillCDTime.transform.parent.gameObject.SetActive(true);
			}
		
			if(this.currentATK.Text == this.upgradeATK.Text)
			{
					this.currentATK.transform.parent.gameObject.SetActive(false);
			}
			else
			{
					this.currentATK.transform.parent.gameObject.SetActive(true);
			}
		
			// The cost shown is the Gold field of the current row.
			this.expenditure.Text = UserFile.Instance.ReadString(currentSkillId, "Gold", UserFile.Instance.m_hasSkillDicContent);
			// Icons are copied from this item's materials, so the dialog shows the same skill art.
			this.skillIcon.material.mainTexture = this.currentSkillIcon.material.mainTexture;
			this.skillType.material.mainTexture = this.currentSkillType.material.mainTexture;
		
			// Passes the target level text and this script to ResearchControl.
			skillUpControl.GetSkillFrom(upgradeLv.text, this);
			upgradeWindow.gameObject.SetActive(true);
			
			dialogBG.SetActive(true);
			// Alpha is set to 0 first, so each fade starts from fully transparent.
			dialogBG.renderer.material.color = new Color(dialogBG.renderer.material.color.r, dialogBG.renderer.material.color.g, dialogBG.renderer.material.color.b, 0);
			AnimationController.instance.ChangeAlpha(dialogBG, 1, time, 0, null, iTween.EaseType.linear, true);
			
			upgradeWindow.localScale = originalScale;
			AnimationController.instance.DoScale(upgradeWindow.gameObject, new Vector3(0.2f, 0.2f, upgradeWindow.localScale.z), time, 0, null, iTween.EaseType.easeOutBackBig, true);
		}
		else if (int.Parse(currentLv) == int.Parse(maxLv))
		{
		}
		
	}
}
