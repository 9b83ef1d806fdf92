/*
 * Drives the ready room's skill slot screen through ReadyRoomScene's helpers and checks what ends
 * up in PlayerPrefs. Each test taps buttons, gives the screen time to settle with RunFor, and then
 * compares the saved slots. Equipped reads those slots back through UserProfileManager, so each
 * check also goes through the game's own reading code.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static ReadyRoomScene;

public class SkillSlotTests
{
    [Fact]
    public void EquipTwoSkillsUnequipOneAndTheSlotsAgree()
    {
        Hub(4); // Fireball and Heal are unlocked, Freeze comes at level 5
        SelectIcon slots = SkillSlots("90002001", "90003001", "90004001");
        // The names assume that m_equip keeps the order of the ids given to SkillSlots.
        SkillEquipMsg fireball = slots.m_equip[0], heal = slots.m_equip[1], freeze = slots.m_equip[2];

        Tap(fireball.m_EquipButton);
        EngineHost.RunFor(1f);
        Tap(heal.m_EquipButton);
        EngineHost.RunFor(1f);
        Tap(heal.m_EquipedButton); // already equipped: only a sound
        Tap(slots.m_del[0]); // Fireball comes out
        EngineHost.RunFor(1f);

        Assert.Equal("", PlayerPrefs.GetString("sp_slot0_id"));
        Assert.Equal("90003001/1/15", PlayerPrefs.GetString("sp_slot1_id") + "/" + PlayerPrefs.GetString("sp_slot1_mark") + "/" + PlayerPrefs.GetString("sp_slot1_cooldown"));
        // Each of the three slots adds its id and a ';', so an empty slot 0, Heal in slot 1 and an
        // empty slot 2 read ';90003001;;'. Heal does not move up when Fireball leaves.
        Assert.Equal(";90003001;;", Equipped());

        // A locked card shows "cannot equip" and offers no equip button.
        Assert.True(freeze.m_CannotEquip.activeSelf);
        Tap(freeze.m_EquipButton);
        Assert.Equal(";90003001;;", Equipped());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NewSkillsEquipThemselvesOnceAndKeepTheirSlots()
    {
        Hub(5);
        PlayerPrefs.SetInt("Skill_90004_LK", 1); // Freeze was seen before and left out
        SelectIcon slots = SkillSlots("90002001", "90003001", "90004001");
        new GameObject("SkillInitial").AddComponent<SkillInitialController>().itemPanel = slots.gameObject;
        EngineHost.Frame();
        // After one frame both unlocked skills sit in slots 0 and 1, and the third slot stays
        // empty.
        Assert.Equal("90002001;90003001;;", Equipped());

        Tap(slots.m_equip[2].m_EquipButton); // Freeze takes the free slot
        EngineHost.RunFor(1f);
        Assert.Equal("90002001;90003001;90004001;", Equipped());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASlotTakingASkillNeverUpgradedShowsLevelOne()
    {
        Hub(4);
        PlayerPrefs.SetString("PlayerSkiLevel", "90002002,2"); // Fireball upgraded once
        PlayerPrefs.SetString("sp_slot0_id", "90002001");
        GameObject slot = new GameObject("slot0");
        // The slot is built inactive, so Equipped does its activation work only after Wire has
        // filled its fields.
        slot.SetActive(false);
        Equipped shown = Scene.Wire(slot.AddComponent<Equipped>());
        slot.SetActive(true);
        Assert.Equal("LV.2", shown.m_lv.Text);

        PlayerPrefs.SetString("sp_slot0_id", "90003001"); // Heal takes the slot
        slot.SetActive(false);
        // Toggling the slot off and on makes it read sp_slot0_id again. Heal has no PlayerSkiLevel
        // entry, so the slot must not keep showing LV.2.
        slot.SetActive(true);
        Assert.Equal("LV.1", shown.m_lv.Text);
        Assert.Empty(EngineHost.Exceptions);
    }

    static string Equipped()
    {
        string ids = "";
        foreach (Dictionary<string, string> slot in new UserProfileManager().getSelectedSpecialAttack())
            ids += slot["id"] + ";";
        return ids;
    }
}
