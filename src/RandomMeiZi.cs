using UnityEngine;

/// 随机妹子: a heroine (RoleTable 1000003-1000011) picked at random, e.g. for the welfare tab's voice line.
public static class RandomMeiZi
{
    public static int meiziID
    {
        get { return Random.Range(1000003, 1000012); }
    }
}
