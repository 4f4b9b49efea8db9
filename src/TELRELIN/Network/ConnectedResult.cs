namespace TELRELIN.Network
{
    /// <summary>
    /// ネットワークに接続した結果。
    /// </summary>
    public enum ConnectedResult
    {
        Success,            // 成功
        TimeOut,            // タイムアウト
        Failure,            // 失敗
    }
}
