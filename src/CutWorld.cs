/*
 * Lets the player page through a row of world panels one at a time using left and right buttons,
 * and keeps the shown world number in sync with a saved value. Start records each panel's resting
 * position. NextWorld and PriorWorld then slide the current panel out by a fixed offset. When the
 * slide finishes, they hide every panel, put the old one back in its resting spot, show the
 * neighbour and save its number under "WorldCount". Both buttons stay disabled while a slide runs,
 * and OnEnable turns them back on.
 */
using UnityEngine;
using System.Collections.Generic;
public class CutWorld : MonoBehaviour {
	public Transform worlds;
	public SpriteText current;
	public SpriteText max;
	public Transform playerChoose;
	public Transform armyUI;
	/// <summary>
	/// Both flags are set to true when a transition finishes; nothing in this class ever sets them
	/// back to false.
	/// </summary>
	public static bool ByClickLeftDirection = false;
	public static bool ByClickRightDirection = false;
	public GameObject followUpBG;
	public UIButton leftButton;
	public UIButton rightButton;
	ArmySelectControl armySelect;
	public List<Transform> worldList;
	/// <summary>
	/// Lowest world number that PriorWorld may step back from.
	/// </summary>
	int min = 1;//一关
	float time = 0.6f;
	private iTween.EaseType type = iTween.EaseType.easeInBack;
	/// <summary>
	/// Horizontal distance, in local units, that a panel travels while sliding out; for example, a
	/// panel resting at x=0 ends at x=-1000 when moving forward.
	/// </summary>
	int gap = 1000;
	/// <summary>
	/// Resting local positions, filled in the same order as worldList; entry k is read as the home
	/// of the child named "World"+(k+1).
	/// </summary>
	private List<Vector3> worldPosList=new List<Vector3>();
	// Use this for initialization
	void Start () {
		// Caches the army selector and shows its previous selection, then snapshots every world's
		// position before any slide can move one.
		armySelect = armyUI.gameObject.GetComponent<ArmySelectControl>();
		playerChoose.gameObject.SetActive(true);
		armySelect.ShowPreviousArmySelection();
		
		foreach(Transform world in worldList){
			worldPosList.Add(world.localPosition);
		}
		leftButton.SetValueChangedDelegate(PriorWorld);
		rightButton.SetValueChangedDelegate(NextWorld);
	}
	private void NextWorld(IUIObject obj){
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
		// Compares the numbers shown in the two text labels, so both must hold integer text.
		if(int.Parse(current.Text)<int.Parse(max.Text)){
			LevelMapInit.OpenInitBool();
			int index=int.Parse(current.Text);
			Transform childWorld= worlds.FindChild("World"+index.ToString());
			// Puts the panel back at its stored home first, so a slide that was cut short cannot
			// leave the next slide starting from a shifted position.
			childWorld.transform.localPosition = worldPosList[index-1];
			// Locking both buttons until the completion callback runs stops a second click from
			// starting another slide on a panel that is already moving.
			rightButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			leftButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AnimationController.RemoveItween(childWorld.gameObject);
			// Example: if current shows "2", World2 slides from worldPosList[1] to
			// worldPosList[1]-(1000,0,0) over 0.6 s; afterwards World3 is shown, the label reads
			// "3" and WorldCount is saved as 3.
			AnimationController.instance.DoTranslateTo(childWorld.gameObject,worldPosList[index-1]-new Vector3(gap,0,0),time,0,()=>{
				rightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				leftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				// CloseAll hides every child of worlds, including the panel that just slid out, so
				// only the panel activated on the next line stays visible.
				CloseAll();
				childWorld.gameObject.SetActive(false);
				childWorld.transform.localPosition = worldPosList[index-1];
				// The incremented index belongs to the captured local, so the move happens only
				// after the animation finishes.
				index++;
				ByClickRightDirection = true;
				worlds.FindChild("World"+index.ToString()).gameObject.SetActive(true);
				current.Text = index.ToString();
				// Saves the value parsed back from the label, which equals index at this point.
				PlayerPrefs.SetInt("WorldCount",int.Parse(current.Text));
			},type,true);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
		}		
	}
	private void PriorWorld(IUIObject obj){
		AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
		// Mirrors NextWorld, except that the panel slides right by gap and the number goes down,
		// never below min.
		if(int.Parse(current.Text)>min){		
			LevelMapInit.OpenInitBool();
			int index=int.Parse(current.Text);
			// Leaving World8 also fades out followUpBG and deactivates it when the fade completes.
			if(index == 8){
				AnimationController.instance.ChangeAlpha(followUpBG, 0f, 1f, 0f, () => {
					followUpBG.SetActive(false);
				}, iTween.EaseType.linear, false);
			}
			Transform childWorld= worlds.FindChild("World"+index.ToString());
			childWorld.transform.localPosition = worldPosList[index-1];
			rightButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			leftButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			AnimationController.RemoveItween(childWorld.gameObject);
			AnimationController.instance.DoTranslateTo(childWorld.gameObject,worldPosList[index-1]+new Vector3(gap,0,0),time,0,()=>{
				rightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				leftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				CloseAll();
				childWorld.gameObject.SetActive(false);
				childWorld.transform.localPosition = worldPosList[index-1];
				index--;
				ByClickLeftDirection = true;
				worlds.FindChild("World"+index.ToString()).gameObject.SetActive(true);
				current.Text = index.ToString();
				PlayerPrefs.SetInt("WorldCount",int.Parse(current.Text));
			},type,true);
			AudioManager.Instance.Play(Resources.Load("Music/sound_pub_6") as AudioClip);
		}
	}
	
	private void CloseAll(){
		// Enumerating a Transform covers only its direct children.
		foreach(Transform world in worlds){
			world.gameObject.SetActive(false);
		}
	}
	void OnEnable(){
		// Makes both buttons usable again each time this object is enabled, including when it was
		// disabled while a slide had them locked.
		rightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		leftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
	}
}
