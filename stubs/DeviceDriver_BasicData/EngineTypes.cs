// Stand-in for the maker's PLC engine (which cannot be had): the data types its events and
// reads use. The engine here simulates the PLCs in memory (see OpcBasic/PlcLinkForm.cs).
using System;

namespace IxraDex.DeviceDriver
{
    /// <summary>程序校验方法（由主程序设置，引擎加载时调用一次）</summary>
    public delegate string You_All_Never_Know(string[] args);
}

namespace DeviceDriver_BasicData
{
    /// <summary>信号类型：B 布尔，I 整数，R 实数(double)，S 字符串</summary>
    public enum EnumTagTypeID { B, I, R, S }

    public enum Enum_LogType { Info, Warn, Error }

    /// <summary>信号值变化事件参数</summary>
    public class CustomeEvetnArgs : EventArgs
    {
        public object TagValue { get; set; }
        public string TagID { get; set; }
        public string OpName { get; set; }
        public int TagTypeCodeID { get; set; }
        public EnumTagTypeID TagTypeID { get; set; }
        public bool IsFirstValue { get; set; }
        public string ShaftID { get; set; }
        public string ItemName { get; set; }
    }

    /// <summary>设备连接状态事件参数</summary>
    public class PlcStateEvetnArgs : EventArgs
    {
        public string IP { get; set; }
        public bool OnLine { get; set; }
    }

    /// <summary>一个信号（及读取时的值）</summary>
    public class TagFormat
    {
        public string TagID { get; set; }
        public string OpName { get; set; }
        public int TagTypeCodeID { get; set; }
        public EnumTagTypeID TagTypeID { get; set; }
        public string ItemName { get; set; }
        public string ShaftID { get; set; }
        public object Value { get; set; }

        public TagFormat Copy()
        {
            return (TagFormat)MemberwiseClone();
        }
    }
}
