/*
 * Start wires the normal and boss buttons to their handlers. The normal handler swaps the
 * level-type panel for the boss-level panel, but only while the boss button's object is active.
 */
using UnityEngine;

public class SelectLevelType : MonoBehaviour  {

	public UIButton normal;
	public UIButton boss;

	public GameObject selectLevelTypePanel;
	public GameObject bossLevelPanel;


	void Start () 
	{
		normal.SetValueChangedDelegate(OnNormalBtnClick);
		boss.SetValueChangedDelegate(OnBossBtnClick);
	}

	public void OnNormalBtnClick(IUIObject obj)
	{
		if(boss.gameObject.activeSelf)
		{
			selectLevelTypePanel.SetActive(false);
			bossLevelPanel.SetActive(true);
		}
		else
		{
			
		}
	}

	public void OnBossBtnClick(IUIObject obj)
	{
		
	}



}
