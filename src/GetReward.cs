/*
 * Rolls level material drops and boss coin rewards from parsed table rows. LevelReward reads a
 * row-list cell and decides which rows drop. It adds each drop to MaterialControl's stored count
 * and saves once at the end. The boss table takes a separate path that ignores the probability
 * column. The BossRewardMoney overloads read a min;max money cell and roll an amount in that
 * range.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

public class GetReward : MonoBehaviour
{
    private static MaterialControl m_MaterialControl;
    private static UserProfileManager m_UserPro;



    /// <summary>
    /// Each material row is material ID ' probability ' min count ' max count. Results go to
    /// GetMaterial, 5 rows of (material, amount).
    /// </summary>
    public static void LevelReward( string ID, string KeyWord, out int[,] GetMaterial, Dictionary<string, Dictionary<string, string>> content)
    {
        GetMaterial = new int[5, 2];

        m_MaterialControl = MaterialControl.instance;

        string readMaterial = UserFile.Instance.ReadString(ID, KeyWord, content);

        int length;

        int[][] arrMaterialArray;

        if (readMaterial == string.Empty)
        {
            arrMaterialArray = new int[0][];
            length = 0;
        }
        else
        {
            arrMaterialArray = ExcelData.ToArrayInt2(readMaterial, out length);
        }

        Dictionary<Guid, int> rowByGuid = new Dictionary<Guid, int>();

        // The boss table is recognised by reference. It drops up to the first three rows of a
        // random order: sorting fresh GUIDs shuffles the row indices. For other tables rowByGuid
        // stays empty.
        if (content == UserFile.Instance.m_hasBossDicContent)
        {
            for (int i = 0; i < length; i++)
            {
                rowByGuid.Add(Guid.NewGuid(), i);
		    }
	    }

	    List<Guid> shuffledGuids = rowByGuid.Keys.OrderByDescending(p => p).ToList();

        int rewardcount = 0;

        for (int i = 0; i < length; i++)
        {
            bool drops = false;

            int row;

            if (content == UserFile.Instance.m_hasBossDicContent)
            {

                if (i < 3) { drops = true; }
                else { drops = false; }

                row = rowByGuid[shuffledGuids[i]];

            }
            else
            {
                int realProbability = arrMaterialArray[i][1];

                int roll = UnityEngine.Random.Range(1, 101);

                // Range(1, 101) yields 1 to 100, so a probability of 30 drops on rolls 1 to 30.
                // Once three rows have dropped, no later row drops.
                if(roll>realProbability || rewardcount==3){
                    drops = false;
                }
                else if(roll<= realProbability)
                {
                    drops = true;
                }

                row = i;

            }
            if (drops)
            {

                int minCount = arrMaterialArray[row][2];

                int maxCount = arrMaterialArray[row][3];

                int materialId = arrMaterialArray[row][0];

                // The int overload of Range excludes its upper bound, hence maxCount + 1: min 2
                // and max 4 give 2, 3 or 4.
                int materialCount = UnityEngine.Random.Range(minCount, maxCount + 1);





                int count = 0;

                if (m_MaterialControl.m_hasMaterialTable.ContainsKey(materialId.ToString()))
                {

                    count = m_MaterialControl.m_hasMaterialTable[materialId.ToString()];

                }

                // AddData receives the existing count plus the new amount, which is the material's
                // new total.
                m_MaterialControl.AddData(materialId, count + materialCount);
                    // Results are stored at the table row's index, not in drop order; a row that
                    // does not drop gets material 0.
                    GetMaterial[row, 0] = materialId;
                    GetMaterial[row, 1] = materialCount;
                    rewardcount++;


            }
            else
            {
                GetMaterial[row, 0] = 0;

            }
        }


        m_MaterialControl.SaveData();


    }


    void BossRewardMoney(string ID) {
        

        m_UserPro = GameObject.Find("UserProfile").GetComponent<UserProfileManager>();
        

        string rewardmoney = UserFile.Instance.ReadString(ID, "money", UserFile.Instance.m_hasBossDicContent);

        
        // The cell must hold two values, min;max. For example "100;200" rolls from 100 to 200
        // inclusive.
        int[] arrrewardmoney = ExcelData.ToArrayInt1(rewardmoney);

        int small = arrrewardmoney[0];

        int big = arrrewardmoney[1];

        int realmoney = UnityEngine.Random.Range(small, big+1);


        m_UserPro.addCoin(realmoney);


    
    }

    /// <summary>
    /// Static variant that returns the rolled amount instead of crediting it to the profile.
    /// </summary>
    public static int BossRewardMoney(int ID)
    {


        string rewardmoney = UserFile.Instance.ReadString(ID.ToString(), "money", UserFile.Instance.m_hasBossDicContent);


        int[] arrrewardmoney = ExcelData.ToArrayInt1(rewardmoney);

        int small = arrrewardmoney[0];

        int big = arrrewardmoney[1];

        return UnityEngine.Random.Range(small, big + 1);



    }

}
