/*
 * Builds the gold shop list at Start. For each entry under "Glod" in the shop table, it reads the
 * gold and RMB values of the matching item id into the shared gold_text and rmb_text. It then
 * creates a list item from the item template.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitGoldDialog : MonoBehaviour
{
    public UIScrollList scroll;

    public GameObject item;

    public SpriteText gold_text;

    public SpriteText rmb_text;

    private Dictionary<string, Dictionary<string, string>> dic;

    private Dictionary<string, string> line;

    private void Start()
    {
        dic = UserFile.Instance.m_hasShopItemDicContent;
        // The Dictionary indexer throws KeyNotFoundException if the table has no "Glod" entry.
        line = dic["Glod"];
        for (int i = 0; i < line.Count; i++)
        {
            int rowNumber = i + 1;
            // This is string concatenation, not addition: the first row gives "10001" and the
            // tenth gives "100010".
            string itemID = "1000" + rowNumber;
            string gold = UserFile.Instance.ReadString(itemID, "Glod", UserFile.Instance.m_hasShopItemDicContent);
            string rmb = UserFile.Instance.ReadString(itemID, "RMB", UserFile.Instance.m_hasShopItemDicContent);
            gold_text.text = gold;
            rmb_text.text = "￥ " + rmb;
            scroll.CreateItem(item);
        }
    }

    private void Update()
    {
    }
}
