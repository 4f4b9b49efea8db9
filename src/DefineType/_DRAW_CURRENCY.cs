namespace DefineType
{
    /// <summary>
    /// What a draw is paid with (DB_DRAWCARD_SCHEDULE_DATA.currency).
    /// </summary>
    public static class _DRAW_CURRENCY
    {
        public const byte DRAWCARD_CURRENCY_NONE = 0;           //無幣種條件
        public const byte DRAWCARD_CURRENCY_POINT = 1;          //點數
        public const byte DRAWCARD_CURRENCY_MONEY = 2;          //金幣
        public const byte DRAWCARD_CURRENCY_LINK = 3;           //連結幣
        public const byte DRAWCARD_CURRENCY_BUYPOINT = 4;       //付費幣
        public const byte DRAWCARD_CURRENCY_ACTIVITY_POINT = 5; //活動點數
        public const byte DRAWCARD_CURRENCY_PASSWORD = 6;       //活動密碼
    }
}
