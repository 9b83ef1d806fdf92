using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void HeroineKillingEveryEnemyWinsTheLevel()
    {
        BattleScene scene = new BattleScene(50, 40, 5, 100);
        Assert.True(scene.Begin());
        // The warrior button is ready once the HUD's miner has made her price in water.
        Assert.True(EngineHost.RunUntil(() => !scene.warriorButton.Disabled, 300));
        scene.warriorButton.GetComponent<UIButton>().Press();

        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.LEVEL_COMPLETE), 600));
        Assert.All(scene.winObjects, o => Assert.True(o.activeSelf));
        Assert.All(scene.loseObjects, o => Assert.False(o.activeSelf));
        Assert.Equal(100, scene.jerryBase.currentLife);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EnemyWearingDownJerryBaseLosesTheLevel()
    {
        BattleScene scene = new BattleScene(50, 40, 10, 20);
        Assert.True(scene.Begin());

        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.GAME_OVER), 600));
        Assert.Equal(0, scene.jerryBase.currentLife);
        Assert.All(scene.loseObjects, o => Assert.True(o.activeSelf));
        Assert.All(scene.winObjects, o => Assert.False(o.activeSelf));
        Assert.Empty(EngineHost.Exceptions);
    }
}
