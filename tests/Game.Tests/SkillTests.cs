using UnityEngine;
using Xunit;

public class SkillTests
{
    /// <summary>
    /// A battle (one enemy of the given life that does no harm) with skill equipped in spell
    /// slot 0, and the heal's effect prefab.
    /// </summary>
    static BattleScene Battle(string skill, int enemyLife)
    {
        BattleScene scene = new BattleScene(0, enemyLife, 0);
        PlayerPrefs.SetString("sp_slot0_id", skill);
        GameObject heal = new GameObject("RecoverValue");
        heal.AddComponent<RecoverEffect>().m_textMesh = heal.AddComponent<TextMesh>();
        EngineHost.RegisterPrefab("RecoverValue", heal);
        Assert.True(scene.Begin());
        return scene;
    }

    static StarStrike_ArmyUnit Unit(Owner side)
    {
        return CharacterList.getCharacterList().Gets(side).Find(g => g.GetComponent<StarStrike_ArmyUnit>() != null && g.name != "Hero").GetComponent<StarStrike_ArmyUnit>();
    }

    /// <summary>
    /// Waits for spell button 0 to be ready (the skill's cooldown from the start of the battle),
    /// presses it and lets the effect stages run.
    /// </summary>
    static void Cast(BattleScene scene)
    {
        Assert.True(EngineHost.RunUntil(() => !scene.spellButtons[0].Disabled, 1000));
        scene.spellButtons[0].GetComponent<UIButton>().Press();
        EngineHost.Frames(5);
    }

    /// <summary>
    /// A far skill aimed 30 ahead with rings 20 wide finds the one enemy, 50 ahead, in the ring
    /// beyond the main one, for a single target and for a group.
    /// </summary>
    [Fact]
    public void AFarSkillFindsAUnitInTheNextRingOut()
    {
        EngineHost.Reset(System.IO.Path.GetTempFileName());
        GameObject releaser = new GameObject("Releaser", typeof(CenterOffset), typeof(StarStrike_ArmyUnit));
        GameObject enemy = new GameObject("Enemy", typeof(CenterOffset));
        enemy.transform.position = new Vector3(50, 0, 0);
        enemy.AddComponent<StarStrike_ArmyUnit>().owner = Owner.TOM;
        EngineHost.Frame();
        Skill.SkillFindTarget find = new Skill.SkillFindTarget(releaser);

        Assert.NotNull(find.Find(30, 20, 1, 1, true));
        Assert.Same(enemy, find.GetTarget(0));
        Assert.NotNull(find.Find(30, 20, 1, 2, true));
        Assert.Same(enemy, find.GetTarget(0));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FireballHitsTheEnemyForTheTableDamageThenCoolsDown()
    {
        BattleScene scene = Battle("90002001", 200);
        Assert.False(scene.spellButtons[1].gameObject.activeSelf);
        Assert.True(scene.spellButtons[0].Disabled);
        Cast(scene);

        Assert.Equal(150, Unit(Owner.TOM).currentLife);
        Assert.True(scene.spellButtons[0].Disabled);
        EngineHost.RunFor(9.5f);
        Assert.True(scene.spellButtons[0].Disabled);
        Assert.True(EngineHost.RunUntil(() => !scene.spellButtons[0].Disabled, 30));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HealRaisesAHurtHeroineByItsShareOfHerMaxLife()
    {
        BattleScene scene = Battle("90003001", 200);
        Assert.True(EngineHost.RunUntil(() => !scene.warriorButton.Disabled, 300));
        scene.warriorButton.GetComponent<UIButton>().Press();
        EngineHost.Frame();
        StarStrike_ArmyUnit heroine = Unit(Owner.JERRY);
        heroine.ReceiveDamage(50);
        Cast(scene);

        Assert.Equal(70, heroine.currentLife);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CharmingTheLastEnemyTurnsItToThePlayerAndWins()
    {
        BattleScene scene = Battle("90009001", 200);
        StarStrike_ArmyUnit enemy = null;
        Assert.True(EngineHost.RunUntil(() => (enemy = Unit(Owner.TOM)) != null, 300));
        Cast(scene);

        Assert.Equal(Owner.JERRY, enemy.owner);
        Assert.Contains(enemy.gameObject, CharacterList.getCharacterList().GetJerrys());
        Assert.True(BattleScene.Is(StarStrike_GameState.LEVEL_COMPLETE));
        Assert.Empty(EngineHost.Exceptions);
    }
}
