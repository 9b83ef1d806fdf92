/*
 * Game enums grouped into three namespaces. EnumController holds battle, button, material,
 * equipment and difficulty values. Scripts holds an enum named EnumController with the same
 * thresholds as EquipMentRankUpLine. Skill holds cooldown, effect, equip and priority states plus
 * the SkillDispose interface.
 */
namespace EnumController
{
    public enum BattleType
    {
        Boss = 1,
        Normal = 2,
    }

    public enum BtnType
    {
        ReadyRoom = 0,
        Battleground,
        Research,
        Welfare,
        None,
    }

    public enum DiffrentRankStartIDNumber
    {
        /// <summary>
        /// Starting ids step by 1000 per rank, from 30001001 for white to 30003001 for blue.
        /// </summary>
        WhiteMaterialNum = 30001001,
        GreenMaterialNum = 30002001,
        BlueMaterialNum = 30003001,
    }

    public enum Direction
    {
        Left,
        Right,
    }

    public enum EquipMentRankUpLine
    {
        /// <summary>
        /// Thresholds climb by 5, from 20 at White to 60 at Blue3.
        /// </summary>
        White = 20,
        Green = 25,
        Green1 = 30,
        Green2 = 35,
        Green3 = 40,
        Blue = 45,
        Blue1 = 50,
        Blue2 = 55,
        Blue3 = 60,
    }

    public enum EquipmentType
    {
        Mask = 1000001,
        Staff = 1000002,
    }

    public enum MaterialRank
    {
        White = 1,
        Green,
        Blue,
    }

    public enum Selection
    {
        Easy = 1,
        Hard = 2,
    }
}

namespace Scripts
{
    public enum EnumController
    {
        White = 20,
        Green = 25,
        Green1 = 30,
        Green2 = 35,
        Green3 = 40,
        Blue = 45,
        Blue1 = 50,
        Blue2 = 55,
        Blue3 = 60,
    }
}

namespace Skill
{
    using UnityEngine;

    public enum CDState
    {
        INIT,
        LOAD,
        IDLE
    }

    public enum EffectState
    {
        NONE,
        RELEASE,
        FLY,
        HIT
    }

    public enum Equip
    {
        LOCKED,
        UNEQUIPPED,
        EQUIPPED
    }

    public enum Priority
    {
        FIRST,
        SECOND,
        THIRDLY,
        FOURTHLY
    }

    public interface SkillDispose
    {
        void Dispose(GameObject gobj);

        /// <summary>
        /// The second overload also takes the releasing object.
        /// </summary>
        void Dispose(GameObject gobj, GameObject releaser);
    }
}
