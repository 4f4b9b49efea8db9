/*
 * Byte-sized team slot codes: four main, two sub, one addendum slot.
 */
namespace TELRELIN.GameData {
    //角色（队伍）的位置
    public enum CTeamPos : byte {

        None = 0, //未编入的角色

        Main_1 = 1,
        Main_2 = 2,
        Main_3 = 3,
        Main_4 = 4,
        /// <summary>
        /// Numbering continues from Main_4, so slot values run 1 to 7 contiguously.
        /// </summary>
        Sub_1 = 5,
        Sub_2 = 6,
        Addendum_1 = 7,

    }
}
