using System.Reflection;
using UnityEngine;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// A battle whose result objects carry their scripts (each field a blank child, as the scene
    /// would wire them), with the profile tables loaded and the Loading scene to leave by.
    /// </summary>
    static BattleScene Battle(int enemyDamage, int baseLife)
    {
        BattleScene scene = new BattleScene(50, 40, enemyDamage, baseLife);
        UserFile.LoadAllResource();
        MaterialControl.instance.ReadData();
        new GameObject("LvlManager").AddComponent<LoadingManager>();
        EngineHost.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingScene>().Black = new GameObject("Black"));
        Wire(scene.winObjects[0].AddComponent<WinBattleControl>());
        SuccessController success = scene.winObjects[1].AddComponent<SuccessController>();
        Wire(success);
        success.pandaIcon = new Texture[2];
        for (int i = 0; i < 4; i++)
        {
            GameObject goods = Child(success.materials.gameObject, "Goods" + i);
            goods.AddComponent<UIButton>();
            Child(goods, "Icon Background");
            Child(goods, "Num").AddComponent<SpriteText>();
            Child(goods, "Text").AddComponent<SpriteText>();
        }
        Wire(scene.loseObjects[0].AddComponent<CombatFailure>());
        scene.loseObjects[1].AddComponent<CombatFailureRock>();
        scene.loseObjects[2].AddComponent<LoseController>();
        return scene;
    }

    static void Wire(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            GameObject piece = Child(script.gameObject, f.Name);
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, piece);
            else if (f.FieldType == typeof(Transform)) f.SetValue(script, piece.transform);
            else if (f.FieldType == typeof(SpriteText)) f.SetValue(script, piece.AddComponent<SpriteText>());
            else if (f.FieldType == typeof(Transform[])) f.SetValue(script, new[] { piece.transform, piece.transform });
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name, typeof(MeshRenderer));
        child.transform.parent = parent.transform;
        return child;
    }

    [Fact]
    public void WinningTheFirstStagePaysItsRewardsUnlocksTheNextAndGoesToTheHub()
    {
        BattleScene scene = Battle(5, 100);
        Assert.True(scene.Begin());
        Assert.True(EngineHost.RunUntil(() => !scene.warriorButton.Disabled, 300));
        scene.warriorButton.GetComponent<UIButton>().Press();
        Random.InitState(3); // the stage's drop rolls: material 30001001 x2 and 30001003 x1
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.LEVEL_COMPLETE), 600));

        Assert.Equal(100, PlayerPrefs.GetInt("coin"));
        Assert.Contains("30001001'2;30001002'0;30001003'1", PlayerPrefs.GetString("Material"));
        Assert.Equal(2, PlayerPrefs.GetInt("gameLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("BattleType"));
        EngineHost.Click(Vector3.zero);
        Assert.NotEqual("Loading", Application.loadedLevelName);
        EngineHost.RunFor(3f);
        EngineHost.Click(Vector3.zero);
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "FD_ChooseLevel", 300));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LosingRecordsTheLossAndGoesBackToTheHub()
    {
        BattleScene scene = Battle(10, 20);
        Assert.True(scene.Begin());
        Assert.True(EngineHost.RunUntil(() => BattleScene.Is(StarStrike_GameState.GAME_OVER), 600));
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "FD_ChooseLevel", 300));
        Assert.Equal(1, UserProfileManager.GetLose());
        Assert.Equal(2, PlayerPrefs.GetInt("BattleType"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
