/*
 * Refills the role and skill icons on a selection screen from the player's saved army and
 * special-attack choices, whenever a refresh has been requested. Requests go through the static
 * OpenInitBool, which raises a shared flag. Each active instance checks the flag every frame,
 * clears it, and redraws the icons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class InitPlayerChoice : MonoBehaviour {
	private UserProfileManager userProfile;
	public Transform roles;
	public Transform skills;
	private string[] girlsId;
	private string[] skillsId;
	/// <summary>
	/// Static, so one flag is shared by every instance; the first active instance that handles it
	/// clears it for all the others.
	/// </summary>
	static bool refreshRequested=false;
	void Awake(){
	}
	void Start () {
	}
	void Update(){
		// The refresh waits until this object is active, so a request made while it is hidden is
		// carried out on the first frame after it is shown.
		if(gameObject.activeSelf&&refreshRequested==true){
			InitInterface();
		}
	}
	/// <summary>
	/// Entry i of each list maps to the child named "Role"/"Skill" + (i+1); for example, the third
	/// army entry sets the texture of Role3/Icon.
	/// </summary>
	private void InitInterface(){
		userProfile = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
		// The flag is cleared before the work is done, so a new request made during this frame
		// still leads to another refresh.
		refreshRequested=false;
		ArrayList girls = userProfile.getSelectedArmy();
		girlsId =new string[girls.Count];
		for(int i = 0; i < girls.Count; i++)
		{					  
			Dictionary<string, string> values = new Dictionary<string, string>();
			values = girls[i] as Dictionary<string, string>;
			// Every entry must be a string dictionary that has an "id" key. An entry with an empty
			// id is skipped, and that slot keeps whatever texture it had before.
			if (values["id"] == string.Empty) 
			{
				continue;
			}
			int index = i+1;
			
			// The texture is loaded from Resources at "Images/" plus the icon name that UserFile
			// stores for this role id.
			roles.FindChild("Role" + index.ToString()).FindChild("Icon").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Images/" +UserFile.Instance.ReadString(values["id"],"Icon",UserFile.Instance.m_hasRoleDicContent))as Texture;;
		}
		
		ArrayList spAttacks = userProfile.getSelectedSpecialAttack(); 
		skillsId=new string[spAttacks.Count];	
		for(int i = 0; i < spAttacks.Count; i++)
		{					  
			Dictionary<string, string> values = new Dictionary<string, string>();
			values = spAttacks[i] as Dictionary<string, string>;
			if (values["id"] == string.Empty) 
			{
				continue;
			}
			int index = i+1;
			
			skills.FindChild("Skill" + index.ToString()).FindChild("Icon").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Images/" +UserFile.Instance.ReadString(values["id"],"Icon",UserFile.Instance.m_hasSkillDicContent))as Texture;;
		}
	}
	public static void OpenInitBool(){
		refreshRequested=true;
	}
}
