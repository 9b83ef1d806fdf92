/*
 * Parses the PlayerSkill preference string into a new static dictionary of skill id to level each
 * time GetPlayerSkill is called. Entries are split on '|' and fields on ','; for example "5,2|8,1"
 * gives 5→2 and 8→1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

//用于保存玩家选择技能的数据
public class PlayerSkillDate : MonoBehaviour
{
    //设置玩家技能数据的key值
    private const string LEVEL_KEY = "PlayerSkill";
    //设置id，等级的索引
    private const int ID = 0;
    private const int LEVEL = 1;
    //声明字典，用于保存玩家技能数据
    static Dictionary<string, string> playerSkillDictionary;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    //获取玩家选择技能数据的方法
    public static Dictionary<string, string> GetPlayerSkill()
    {
        playerSkillDictionary = new Dictionary<string, string>();
        string[] userSkillArray = PlayerPrefs.GetString(PlayerSkillDate.LEVEL_KEY).Split("|"[0]);
        foreach (string entry in userSkillArray)
        {
            //统一本地数据存储风格，technology.id,Level
            string[] fields = entry.Split(","[0]);
            // Entries with fewer than two fields are skipped, such as the single empty entry that
            // a missing key yields; fields after the level are ignored.
            if (fields.Length <= PlayerSkillDate.LEVEL)
            {
                continue;
            }
            // Add throws ArgumentException if the same skill id appears twice in the string.
            playerSkillDictionary.Add(fields[PlayerSkillDate.ID], fields[PlayerSkillDate.LEVEL]);
        }
        return playerSkillDictionary;
    }
}
