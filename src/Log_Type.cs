/// <summary>
/// Member names, not numbers, are what the log page filters on and colours by.
/// </summary>
public enum Log_Type
{
    /// <summary>
    /// 增加工位报警记录
    /// </summary>
    ZK_Alarm = 1,

    /// <summary>
    /// 工位登录信息
    /// </summary>
    ZK_Login = 2,
    /// <summary>
    /// Shown with a yellow row on the log page.
    /// </summary>
    ZK_Tip = 3,

    /// <summary>
    /// 工位和MES交互
    /// </summary>
    ZK_MesHandler = 4,

    /// <summary>
    /// 下载配方
    /// </summary>
    ZK_DownloadRecipes = 5,

    /// <summary>
    /// 工位上线
    /// </summary>
    ZK_OnLine = 6,

    /// <summary>
    /// 工位下线
    /// </summary>
    ZK_OffLine = 7,

    ZK_Interface_MesReq = 8,

    AGV_To_MES_agvCallback = 9,

    /// <summary>
    /// 删除工位报警记录
    /// </summary>
    ZK_Delete = 10,
    /// <summary>
    /// Also listed in the log page's type dropdown.
    /// </summary>
    Undefined = 1000,
}
