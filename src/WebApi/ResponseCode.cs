namespace WebApi
{
    /// <summary>
    /// API 返回系统状态ID
    /// </summary>
    public enum ResponseCode : int
    {
        Fail = 0,
        /// <summary>
        /// Success uses 200, the HTTP OK status number, and Fail uses 0.
        /// </summary>
        Success = 200,
    }
}
