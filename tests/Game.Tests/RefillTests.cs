using UnityEngine;
using Xunit;

/// <summary>The daily refill: RefreshChances on a new day.</summary>
public class RefillTests
{
    [Fact]
    public void NewDayRefillsBossTriesAndMopUpTimesWithOneMoreForVip()
    {
        Battleground.NewProfile();
        UserProfileManager.M_bIsVip = true; // bought yesterday, the same-day extra not yet given
        PlayerPrefs.SetInt("2002001_Chance", 0);
        PlayerPrefs.SetInt("2001001_MopUpTimes", 0);
        PlayerPrefs.SetString("BaseTime", "2000;1;1");

        // The boss panel reads first that day, then the preparation room.
        Assert.Equal(3 + 1, new RefreshChances().GetBossLevelChance(2002001));
        Assert.Equal(3 + 1, new RefreshChances().GetMopUpTimes(2001001));
        Assert.Equal(3 + 1, new RefreshChances().GetBossLevelChance(2002001));
    }
}
