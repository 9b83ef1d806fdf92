using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 材料背包: material id -> count, saved to PlayerPrefs "Material" as "id'count;id'count".
/// </summary>
public class MaterialControl
{
    /// <summary>
    /// 单种材料的上限
    /// </summary>
    public static int upperLimitNumber = 99;

    private static MaterialControl _instance;
    public static MaterialControl instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MaterialControl();
                _instance.ReadData();
            }
            return _instance;
        }
    }

    public Dictionary<string, int> m_hasMaterialTable = new Dictionary<string, int>();

    /// <summary>
    /// Sets the count of a material; callers pass the old count plus the gain.
    /// </summary>
    public void AddData(int id, int count)
    {
        AddData(id.ToString(), count);
    }

    public void AddData(string id, int count)
    {
        m_hasMaterialTable[id] = count;
    }

    public void SaveData()
    {
        List<string> items = new List<string>();
        foreach (KeyValuePair<string, int> item in m_hasMaterialTable)
        {
            items.Add(item.Key + "'" + item.Value);
        }
        PlayerPrefs.SetString("Material", string.Join(";", items.ToArray()));
    }

    /// <summary>
    /// Every goods id starts at 0, then the saved counts are laid over it. The same dictionary is
    /// refilled, so screens holding m_hasMaterialTable see the new counts.
    /// </summary>
    public void ReadData()
    {
        m_hasMaterialTable.Clear();
        if (UserFile.Instance != null && UserFile.Instance.m_hasGoodsDicContent != null)
        {
            foreach (string id in UserFile.Instance.m_hasGoodsDicContent["ID"].Keys)
            {
                m_hasMaterialTable[id] = 0;
            }
        }
        foreach (string item in PlayerPrefs.GetString("Material").Split(';'))
        {
            string[] idCount = item.Split('\'');
            if (idCount.Length == 2)
            {
                m_hasMaterialTable[idCount[0]] = int.Parse(idCount[1]);
            }
        }
    }

    public bool OverUpperLimitNumber(string id)
    {
        int count;
        return m_hasMaterialTable.TryGetValue(id, out count) && count >= upperLimitNumber;
    }

    public static void Reset()
    {
        instance.ReadData();
    }
}
