using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 妹子数据: heroine id -> "grade'order'blood'attack", saved to PlayerPrefs "MeiZiDate" as
/// "id'grade'order'blood'attack;...".
/// </summary>
public class GetMeiziData
{
    /// <summary>
    /// 妹子ID: the heroines of the role table.
    /// </summary>
    private const int firstMeiZiId = 1000003;
    private const int lastMeiZiId = 1000011;

    private static GetMeiziData data;
    public static GetMeiziData _instance
    {
        get
        {
            if (data == null)
            {
                data = new GetMeiziData();
                data.ReadData();
            }
            return data;
        }
    }

    public static GetMeiziData instance
    {
        get { return _instance; }
    }

    public Dictionary<string, string> m_hasMeiZiDateTabel = new Dictionary<string, string>();

    /// <summary>
    /// Before anything is saved, every heroine starts at grade 1, order 0, with the base blood and
    /// attack of the role table. The same dictionary is refilled, so held references stay valid.
    /// </summary>
    private void ReadData()
    {
        m_hasMeiZiDateTabel.Clear();
        string content = PlayerPrefs.HasKey("MeiZiDate") ? PlayerPrefs.GetString("MeiZiDate") : GetInitAttackAndBlood();
        foreach (string item in content.Split(';'))
        {
            int index = item.IndexOf('\'');
            if (index > 0)
            {
                m_hasMeiZiDateTabel[item.Substring(0, index)] = item.Substring(index + 1);
            }
        }
    }

    public string GetInitAttackAndBlood()
    {
        List<string> items = new List<string>();
        for (int id = firstMeiZiId; id <= lastMeiZiId; id++)
        {
            string blood = UserFile.Instance.ReadString(id.ToString(), "BloodBase", UserFile.Instance.m_hasRoleDicContent);
            string attack = UserFile.Instance.ReadString(id.ToString(), "AttackBase", UserFile.Instance.m_hasRoleDicContent);
            items.Add(id + "'1'0'" + blood + "'" + attack);
        }
        return string.Join(";", items.ToArray());
    }

    public void SaveData()
    {
        List<string> items = new List<string>();
        foreach (KeyValuePair<string, string> item in m_hasMeiZiDateTabel)
        {
            items.Add(item.Key + "'" + item.Value);
        }
        PlayerPrefs.SetString("MeiZiDate", string.Join(";", items.ToArray()));
    }

    public int GetMeiZiGrade(int id)
    {
        return int.Parse(m_hasMeiZiDateTabel[id.ToString()].Split('\'')[0]);
    }

    public int GetMeiZiOrder(int id)
    {
        return int.Parse(m_hasMeiZiDateTabel[id.ToString()].Split('\'')[1]);
    }

    public static void Reset()
    {
        _instance.ReadData();
    }
}
