namespace TELRELIN.GameData {
    public enum Attrib : byte {

        /// <summary>
        /// 不属于此类型
        /// </summary>
        None = 0,

        /// <summary>
        /// 属性只是红色
        /// </summary>
        R = 1,

        G = 2,

        B = 3,
    }
}
