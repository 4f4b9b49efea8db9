namespace TELRELIN.Network
{
    /// <summary>
    /// ネットワークのエラー。
    /// </summary>
    public enum NetworkError
    {
        Success,            // 成功。
        InvalidArguments,   // 不正な引数。
        InvalidStatus,      // 不正な状態。
        APIExcepted,        // API が例外を投げた。
        Overflow,           // オーバー フロー。
        NotFound,           // 見つからなかった。
        SocketError,        // ソケットのエラー。
    }
}
