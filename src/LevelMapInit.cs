using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colours the stages of a world from a comma-separated state string when the normal layer is
/// opened.
/// </summary>
public class LevelMapInit : MonoBehaviour {

    void Start()
    {
        // Seeds World1 as "0,0,1,2,2,2,2" only when no state is saved, so saved progress is kept.
        if (!PlayerPrefs.HasKey("World1_state"))
        {
            PlayerPrefs.SetString("World1_state", "0,0,1,2,2,2,2");
        }
        return;
    }

    void Update()
    {
        // InitMap runs once per OpenInitBool call, and only while this object is active.
        if (gameObject.activeSelf && init_b)
        {
            init_b = false;
            InitMap();
        }
    }
    private static bool init_b = false;
    private void InitMap()
    {
        List<Transform> levelsList = new List<Transform>();
        string[] levelStates = new string[transform.FindChild("Levels").childCount];
        foreach (Transform item in transform.FindChild("Levels"))
        {
            levelsList.Add(item);
        }//获得一个世界中关卡所有子物体
        switch (transform.name)
        {
            case "World1":
                levelStates = PlayerPrefs.GetString("World1_state").Split(',');
                break;
            default:
                break;
        }//将当前需要加载世界对应的状态保存
        // The state string needs at least as many entries as there are Levels children, or
        // levelStates[i] throws. For worlds other than World1 the array holds nulls and each stage
        // falls to the default case.
        for (int i = 0; i < levelsList.Count; i++)
        {
            switch (levelStates[i])
            {
                // 0 shows the victory mark, 1 is open but not cleared, and 2 is greyed and made
                // unclickable by removing the invoke target.
                case "0":
                    levelsList[i].FindChild("Victory").gameObject.SetActive(true);
                    levelsList[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
                    break;
                case "1":
                    levelsList[i].FindChild("Victory").gameObject.SetActive(false);
                    levelsList[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1);
                    break;
                case "2":
                    levelsList[i].FindChild("Victory").gameObject.SetActive(false);
                    levelsList[i].gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.4f, 0.4f, 0.4f);
                    levelsList[i].gameObject.GetComponent<UIButton>().scriptWithMethodToInvoke = null;
                    break;
                default:
                    Debug.Log("异常状态值");
                    break;
            }//读取状态并判断是否显示胜利图标
        }
    }
    public static void OpenInitBool()
    {
        init_b = true;
    }
}
