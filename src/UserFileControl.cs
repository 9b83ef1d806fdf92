/*
 * Holds every parsed game table as one shared instance. Each table maps column name to row ID to
 * cell text, and ReadString reads it column first, then row ID. Load fills all tables from CSV
 * resources. It then builds the plot message list, which needs the dialogue table already loaded,
 * and reads skill levels from PlayerPrefs. ComBat adds up a combat power score from equipment
 * levels, the selected army and the selected skills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class UserFileControl
{
    /// <summary>
    /// Created once when the type loads; InitIns always returns this same object.
    /// </summary>
    private static UserFileControl Instance = new UserFileControl();
    private UserProfileManager m_UserProfileManager;
    private ArrayList m_arrSelectedArmyArray;
    //保存技能与技能等级的字典
    public Dictionary<int, int> SkillList = new Dictionary<int, int>();

    public Dictionary<string, Dictionary<string, string>> m_hasNormalDicContent;//普通关卡
    public Dictionary<string, Dictionary<string, string>> m_hasBossDicContent;//Boss关卡
    public Dictionary<string, Dictionary<string, string>> m_hasSkillDicContent;//技能
    public Dictionary<string, Dictionary<string, string>> m_hasNoticeDicContent;//公告
    public Dictionary<string, Dictionary<string, string>> m_hasStaffDicContent;//守护神
    public Dictionary<string, Dictionary<string, string>> m_hasRoleDicContent;//武将
    public Dictionary<string, Dictionary<string, string>> m_hasGoodsDicContent;
    public Dictionary<string, Dictionary<string, string>> m_hasShopItemDicContent;
    public Dictionary<string, Dictionary<string, string>> m_hasExchangeDicContent;//元宝兑换
    public Dictionary<string, Dictionary<string, string>> m_hasPlotdialogueDicContent;//对话
	public Dictionary<string, Dictionary<string, string>> m_hasMusicDicContent;//音乐

    public List<string> m_ListPlotMsg;//对话
    
    private static int[] Params = new int[] { 80, 60, 80, 120, 150, 100, 80, 80, 150 };
    private static int[] SkillParams = new int[] { 10, 12, 15, 20, 12, 15 };

    public static UserFileControl InitIns()
    {
        return Instance;
    }
    /// <summary>
    /// 读取
    /// </summary>
    public void Load()
    {
        LoadNormal();

        LoadBoss();
        LoadSkill();


        LoadRole();
        LoadStaff();
        LoadNotice();
        LoadGoods();
        LoadExchange();
        LoadItem();
        LoadDialog();
        LoadMusic();
        // Must follow LoadDialog, because a first run seeds the plot list from the dialogue
        // table's IDs.
        LoadPlotMsg();

        // LoadSkillLevels runs last and fills SkillList; ComBat refills it from the saved levels.
        LoadSkillLevels();
    }

    public void LoadMusic()
    {
        ExcelData.LoadExcelFormCSV("theAudio", out m_hasMusicDicContent);
    }

    private void LoadNormal()
    {
        ExcelData.LoadExcelFormCSV("NormalLevel", out m_hasNormalDicContent);
    }

    private void LoadBoss()
    {
        ExcelData.LoadExcelFormCSV("BossLevel", out m_hasBossDicContent);
    }

    private void LoadSkill()
    {
        ExcelData.LoadExcelFormCSV("Skill", out m_hasSkillDicContent);
    }

    public void LoadRole()
    {
        ExcelData.LoadExcelFormCSV("RoleTable", out m_hasRoleDicContent);
    }

    private void LoadItem()
    {
        ExcelData.LoadExcelFormCSV("ShopItem", out m_hasShopItemDicContent);
    }

    private void LoadNotice()
    {
        ExcelData.LoadExcelFormCSV("Notice", out m_hasNoticeDicContent);//公告
    }

    private void LoadStaff()
    {
        ExcelData.LoadExcelFormCSV("Staff", out m_hasStaffDicContent);
    }

    private void LoadGoods()
    {
        ExcelData.LoadExcelFormCSV("Goods", out m_hasGoodsDicContent);
    }

    private void LoadExchange()
    {
        ExcelData.LoadExcelFormCSV("Exchange", out m_hasExchangeDicContent);
    }

    private void LoadDialog()
    {
        ExcelData.LoadExcelFormCSV("Plotdialogue", out m_hasPlotdialogueDicContent);
    }

    private void LoadPlotMsg()
    {

        m_ListPlotMsg = new List<string>();

        if (!PlayerPrefs.HasKey("PlotMsg"))
        {
            InitPlotMsg();
            AnalysisPlotMsg();
        }
        else
        {
            AnalysisPlotMsg();
        }


    }

    /// <summary>
    /// Either key missing throws KeyNotFoundException. Example: ReadString("2002001", "Chance",
    /// bossTable) returns that boss row's Chance cell.
    /// </summary>
    public string ReadString(string ID, string KeyWord, Dictionary<string, Dictionary<string, string>> content)
    {

        Dictionary<string, string> dic = content[KeyWord];

        return dic[ID];
    }


    /// <summary>
    /// Read Line Count
    /// </summary>
    /// <param name="KeyWord"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public int ReadLineCount(string KeyWord, Dictionary<string, Dictionary<string, string>> content)
    {
        // Every column of a table has one entry per distinct ID, so any column gives the row
        // count.
        Dictionary<string, string> dic = content[KeyWord];

        return dic.Count;
    }


    private void InitPlotMsg()
    {

        string content = string.Empty;

        Dictionary<string, string> ids = m_hasPlotdialogueDicContent["ID"];

        Dictionary<string, string>.KeyCollection keyColl = ids.Keys;

        foreach (string s in keyColl)
        {

            // Each ID, the last included, is followed by ';', because ToArrayString1 drops the
            // segment after the final ';'.
            content += s;   

            content += ";";

        }

        PlayerPrefs.SetString("PlotMsg", content);

    }

    private void AnalysisPlotMsg()
    {
        string content = PlayerPrefs.GetString("PlotMsg");

        string[] ids = ExcelData.ToArrayString1(content);

        for (int i = 0; i < ids.Length; i++)
        {
            m_ListPlotMsg.Add(ids[i]);
        }

    }

    public void RecordPlotMsg()
    {

        string content = string.Empty;

        // The counter puts ';' between entries but not after the last one.
        int i = 1;

        foreach (string s in m_ListPlotMsg)
        {
            content += s;
            if (i != m_ListPlotMsg.Count)
            {
                content += ";";
            }
            i++;
        }

        PlayerPrefs.SetString("PlotMsg", content);
    }



    //读取技能等级
    private void LoadSkillLevels()
    {
        // The saved form is id,level pairs separated by '|'. A missing key reads as an empty
        // string and leaves SkillList empty. Example: "1001201,3|" maps 10012 to 3 and skips the
        // empty entry after the final '|'.
        string saved = PlayerPrefs.GetString("PlayerSkiLevel");
        SkillList.Clear();
        string[] entries = saved.Split('|');
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i] == string.Empty)
            {
                continue;
            }
            string[] pair = entries[i].Split(',');
            SkillList[int.Parse( pair[0].Substring(0,5))] = int.Parse(pair[1]);
        }
    }

    /// <summary>
    /// 计算战斗力
    /// </summary>
    public int ComBat()
    {
        // Worked example: mask level 2 and staff level 1 give 300. An army member of grade 3 then
        // adds 300, and a skill at level 2 adds 100.
        int combat = 0;
        //defence
        
        combat += Equipment.Mask.GetLevel() * 100+Equipment.Staff.GetLevel()*100;
        
        m_UserProfileManager = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();

        m_arrSelectedArmyArray = m_UserProfileManager.getSelectedArmy();

        ArmyAndSkillComBat(ref combat);

        m_arrSelectedArmyArray = m_UserProfileManager.getSelectedSpecialAttack();
        LoadSkillLevels();
        ArmyAndSkillComBat(ref combat);

        return combat;
    }

    private void ArmyAndSkillComBat(ref int combat)
    {
        //meizi and skill jisuan
        for (int i = 0; i < m_arrSelectedArmyArray.Count; i++)
        {
            int id = 0;
            int mark = 0;
            Dictionary<string, string> dic = (Dictionary<string, string>)m_arrSelectedArmyArray[i];

            // An empty slot, whose id is empty, adds nothing; any other slot must have a mark that
            // parses as an int.
            if (dic["id"] != string.Empty)
            {
                mark = int.Parse(dic["mark"]);

                // The list kind is told apart by size: a list of exactly five entries is scored as
                // army members by grade, any other size as skills by level.
                if (m_arrSelectedArmyArray.Count == 5)
                {
                    id = int.Parse(dic["id"]);
                    combat += GetMeiziData.instance.GetMeiZiGrade(id) * 100;

                }
                else
                {
                    Debug.Log(UnityEngine.PlayerPrefs.GetString("PlayerSkiLevel"));
                    Debug.Log("ID=" + id);
                    // Skill IDs are matched on their first five characters, the same key
                    // LoadSkillLevels uses.
                    id = int.Parse((dic["id"]).Substring(0, 5));
                    // A skill PlayerSkiLevel does not list is at level 1, as the ready room shows it.
                    int level;
                    combat+=(SkillList.TryGetValue(id, out level) ? level : 1)*50;
                }
            }

        }

    }
}
