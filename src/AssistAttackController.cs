/*
 * Runs a three-choice menu screen for skill, equipment and assist attack. OnEnable puts the panels
 * back, shows every label and area and unlocks navigation. A click (OnMouseUp) plays a click sound
 * and a per-choice voice clip, hides the other choices, locks navigation and slides leftPhoto out.
 * One second later a Later* method tweens all three panels off screen, and when the last tween
 * ends it opens the chosen panel, hides mainResearch and unlocks navigation 0.2 s after. The
 * static fields are shared by every instance, and Invoke calls these methods by string name.
 */
using UnityEngine;
using System.Collections.Generic;
public class AssistAttackController : MonoBehaviour
{
    public GameObject skillArea, equipmentArea, assistAttackArea;
    public UIButton skillText, equipmentText, assistAttackText;
    public GameObject mainResearch, secondaryAttack, playerSkillUp, upGradePanel;
    /// <summary>
    /// Static, so there is one value for every instance; only the assist-attack path sets it true,
    /// and OnEnable resets it to false.
    /// </summary>
    public static bool clickAssistAttackText = false;
    public UIButton PreparationBtn, ResearchBtn, WelfareBtn, BattlegroundBtn, vipBtn, tiLiBtn, coinBtn, returnBtn;
    public ResearchControl researchControl;
    public MusicPlayer music;
    public Transform skill, equipment, assistAttack;
    public Transform leftPhoto;
    public static float delay = 0;
    /// <summary>
    /// Row key passed to UserFile.ReadString when OnMouseUp looks up the voice clip ids.
    /// </summary>
    private int theId = 1000000;

    void OnEnable() {
        // Puts the panels back where they rest, because the Later* methods leave them at
        // off-screen targets such as (-1293, 653) for skill; z is kept.
        skill.localPosition = new Vector3 (-210.62f, 75.59f, skill.localPosition.z);
        equipment.localPosition = new Vector3 (240.34f, 134.16f, equipment.localPosition.z);
        assistAttack.localPosition = new Vector3 (558.409f, 37f, assistAttack.localPosition.z);
        clickAssistAttackText = false;
        equipmentText.gameObject.SetActive(true);
        assistAttackText.gameObject.SetActive(true);
        skillText.gameObject.SetActive(true);
        skillArea.gameObject.SetActive(true);
        equipmentArea.gameObject.SetActive(true);
        assistAttackArea.gameObject.SetActive(true);
        
        
        // Restores the eight navigation buttons that a click disabled, so each visit starts with
        // them usable.
        TrueBtn();
        AnimationController.RemoveItween(leftPhoto.gameObject);
        List<GameObject> list = new List<GameObject>();
        list.Add(skill.gameObject);
        list.Add(equipment.gameObject);
        list.Add(assistAttack.gameObject);
        AnimationController.RemoveItween(list);
    }

    /// <summary>
    /// Locks the eight navigation buttons for the length of the transition, so no other screen
    /// change can start mid-animation.
    /// </summary>
    private void DisableBtn()
    {
        PreparationBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        ResearchBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        WelfareBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        BattlegroundBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        vipBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        tiLiBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        coinBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        returnBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }

    /// <summary>
    /// Sets the same eight buttons back to NORMAL; it is also scheduled by name through Invoke, so
    /// renaming it breaks those calls without a compile error.
    /// </summary>
    private void TrueBtn()
    {
        PreparationBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        ResearchBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        WelfareBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        BattlegroundBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        vipBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        tiLiBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        coinBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        returnBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }

    /// <summary>
    /// Shared tween settings: time is each panel slide's duration in seconds, type is its easing,
    /// and gap is how far leftPhoto moves left in OnMouseUp.
    /// </summary>
    public static float time = 0.4f;
    public static iTween.EaseType type = iTween.EaseType.easeInQuart;
    public static int gap = 400;

    void OnMouseUp()
    {
            // Branches on this object's own name, so a copy of the component on each clickable
            // panel chooses its own case; a name that matches no case still runs the leftPhoto
            // slide below.
            switch (transform.name)
            {
                case "SkillFG":
                    AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
                    // int.Parse throws if the stored text isn't a whole number, which stops the
                    // handler before anything is hidden or locked.
                    int SkillaudioId = int.Parse(UserFile.Instance.ReadString(theId.ToString(), "SkillAudioId", UserFile.Instance.m_hasRoleDicContent));
                    music.Play(SkillaudioId, false, 1f); 
                    equipmentText.gameObject.SetActive(false);
                    assistAttackText.gameObject.SetActive(false);
                    skillArea.gameObject.SetActive(false);
                    equipmentArea.gameObject.SetActive(false);
                    assistAttackArea.gameObject.SetActive(false);
                    DisableBtn();
                    // Waits one second, with navigation locked, before the panels fly out; the
                    // name is a string, so it must match LaterSkillFG exactly.
                    Invoke("LaterSkillFG", 1f);
                    break;
                case "EquipmentFG":
                    AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
                    int EquipmentaudioId = int.Parse(UserFile.Instance.ReadString(theId.ToString(), "EquipAudioId", UserFile.Instance.m_hasRoleDicContent));
                    music.Play(EquipmentaudioId, false, 1f); 
                    skillArea.gameObject.SetActive(false);
                    equipmentArea.gameObject.SetActive(false);
                    assistAttackArea.gameObject.SetActive(false);
                    skillText.gameObject.SetActive(false);
                    assistAttackText.gameObject.SetActive(false);
                    DisableBtn();
                    Invoke("LaterEquipmentFG", 1f);
                    break;
                case "AssistAttackFG":
                    AudioManager.Instance.Play(Resources.Load("Music/sound_pub_2") as AudioClip);
                    int AssistaudioId = int.Parse(UserFile.Instance.ReadString(theId.ToString(), "AssistAudioId", UserFile.Instance.m_hasRoleDicContent));
                    music.Play(AssistaudioId, false, 1f); 
                    equipmentText.gameObject.SetActive(false);
                    skillText.gameObject.SetActive(false);
                    skillArea.gameObject.SetActive(false);
                    equipmentArea.gameObject.SetActive(false);
                    assistAttackArea.gameObject.SetActive(false);
                    DisableBtn();
                    Invoke("LaterAssistAttackFG", 1f);
                    break;
            }
        // Snaps leftPhoto's x to -402.8 and then tweens it gap units left, e.g. to -402.8 - 400 =
        // -802.8 over 0.5 s after the shared delay.
        leftPhoto.transform.localPosition = new Vector3(-402.8f, leftPhoto.transform.localPosition.y, leftPhoto.transform.localPosition.z);
        AnimationController.instance.DoTranslateTo(leftPhoto.gameObject, new Vector3(leftPhoto.localPosition.x - gap, leftPhoto.localPosition.y, leftPhoto.localPosition.z), 0.5f, delay, null, iTween.EaseType.easeInBackMiddle, true);
        
    }
    public void LaterSkillFG()
    {
        // All three panels fly to the same targets with the same duration, so they finish
        // together; only the last tween carries the completion callback.
        AnimationController.instance.DoTranslateTo(skill.gameObject, new Vector3(-1293f, 653f, skill.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(equipment.gameObject, new Vector3(711f, 711f, equipment.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(assistAttack.gameObject, new Vector3(935f, -242f, assistAttack.localPosition.z), time, delay, delegate {
            playerSkillUp.SetActive(true);
            mainResearch.SetActive(false);
            Invoke("TrueBtn", 0.2f);

        }, type, true);
    }
    public void LaterEquipmentFG()
    {
        AnimationController.instance.DoTranslateTo(skill.gameObject, new Vector3(-1293f, 653f, skill.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(equipment.gameObject, new Vector3(711f, 711f, equipment.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(assistAttack.gameObject, new Vector3(935f, -242f, assistAttack.localPosition.z), time, delay, delegate {
            upGradePanel.SetActive(true);
            mainResearch.SetActive(false);
            Invoke("TrueBtn", 0.2f);
        }, type, true);
    }
    public void LaterAssistAttackFG()
    {
        AnimationController.instance.DoTranslateTo(skill.gameObject, new Vector3(-1293f, 653f, skill.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(equipment.gameObject, new Vector3(711f, 711f, equipment.localPosition.z), time, delay, null, type, true);
        AnimationController.instance.DoTranslateTo(assistAttack.gameObject, new Vector3(935f, -242f, assistAttack.localPosition.z), time, delay, delegate {
            // Set before secondaryAttack is activated, so code that reads it as that object
            // enables already sees true.
            clickAssistAttackText = true;
            secondaryAttack.SetActive(true);
            mainResearch.SetActive(false);
            Invoke("TrueBtn", 0.2f);
        }, type, true);
    }
}
