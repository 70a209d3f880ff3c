/// <summary>
/// Named integer codes 3, 4, 5 and 10, with Undefined set to 1000.
/// </summary>
public enum Log_FromAndTo
{
    PLC = 3,

    HK_AGV = 4,

    WMS = 5,

    ZK = 10,
    Undefined = 1000,
}
