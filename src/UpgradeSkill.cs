/*
 * Raises a skill's shown level, saves every skill level, and prepares the upgrade dialog for
 * SkillEmphasisControl. Upgrade raises the level text up to 18, reads each item's level from the
 * ItemBG children of father, and stores id,level pairs joined by | in PlayerPrefs under
 * PlayerSkill. ShowUpgradeWindow works out the next level, attack and cost from the current texts.
 */
using UnityEngine;

public class UpgradeSkill : MonoBehaviour {
	private const string LEVEL_KEY = "PlayerSkill";
	private const int LEVEL_MAX = 18;
	
	public Transform father;
	public GameObject upgradeWindow;
	public GameObject researchControl;
	
	public TextMesh current;
	public TextMesh atk;
	
	private int[] skillID;
	private string[] skillLv;
	private string value;
	
	private SkillEmphasisControl skillUpControl;
	
	private string lvUp;
	private string atkUp;
	private string expenditure;
	
	// Use this for initialization
	void Awake()
	{
		skillID = PreparationSceneController.ReturnSkill();
		skillLv = new string[skillID.Length];
		
		current = transform.FindChild("SkillLv").FindChild("Current").GetComponent<TextMesh>();
		atk = transform.FindChild("SkillATK").FindChild("ATK").GetComponent<TextMesh>();
		
		skillUpControl = researchControl.GetComponent<SkillEmphasisControl>();

		value = string.Empty;
	}
	
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	void Upgrade()
	{
		if(int.Parse(current.text) < LEVEL_MAX)
		{
			value = string.Empty;
			int tempLv = int.Parse(current.text);
			
			tempLv++;
			current.text = tempLv.ToString();
			
			// Entry i is read from the child named ItemBG followed by i+1, in skillID order.
			for(int i=0; i<skillID.Length; i++)
			{
				int j = i+1;
				skillLv[i] = father.FindChild("ItemBG"+j.ToString()).FindChild("Substance").FindChild("SkillLv").FindChild("Current").GetComponent<TextMesh>().text;
			}
		
			// For example, ids 3 and 7 at levels 2 and 5 give "3,2|7,5". No separator follows the
			// last pair.
			for(int i=0; i<skillID.Length; i++)
			{
				value += skillID[i];
				value += ","+skillLv[i];
				
				if(i != skillID.Length-1)
				{
					value += "|";
				}
			}
			
			PlayerPrefs.SetString(LEVEL_KEY, value);
		}
	}
	
	void ShowUpgradeWindow()
	{
		int currentLv = int.Parse(current.text);
		currentLv++;
		this.lvUp = currentLv.ToString();
		
		// For example, level 2 with attack 50 gives next level 3, attack 50+30=80 and cost
		// 3*10+80=110.
		int currentATK = int.Parse(atk.text);
		currentATK += currentLv*10;
		this.atkUp = currentATK.ToString();
		
		this.expenditure = (currentLv*10 + currentATK).ToString();
		
		skillUpControl.UpdateSkill(current.text, lvUp, atk.text, atkUp, expenditure, this);
		upgradeWindow.SetActive(true);
	}
}
