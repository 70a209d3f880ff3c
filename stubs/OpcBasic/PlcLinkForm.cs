// Stand-in for the maker's PLC engine (which cannot be had). It does not talk to any device:
// it simulates every PLC in memory (MesWork.MesCore.TagStore), scans the values for changes on
// a background thread and raises the same events the real engine raises. All engine state is
// static (one engine per process), so the instance methods also work on an object made without
// running any constructor.
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DeviceDriver_BasicData;
using MesWork.MesCore;

namespace OpcBasic
{
    /// <summary>程序校验方法的入口（主程序在加载信号前设置）</summary>
    public static class Never_Know
    {
        public static IxraDex.DeviceDriver.You_All_Never_Know Hello_You_All_Never_Know;
    }

    public class PlcLinkForm : Form
    {
        private class Device
        {
            public string OpName;
            public string IP;
        }

        /// <summary>一个扫描线程及其停止信号</summary>
        private class ScanWorker
        {
            public int Interval;
            public Thread Thread;
            public readonly ManualResetEvent StopEvent = new ManualResetEvent(false);

            public void Stop()
            {
                StopEvent.Set();
                if (Thread != null && Thread != System.Threading.Thread.CurrentThread)
                    Thread.Join(2000);
            }
        }

        private static readonly object _engineLock = new object();
        private static PlcLinkForm _owner;                 // 接收事件的窗体（最后一次加载/启动的）
        private static List<Device> _devices = new List<Device>();
        private static int _isWriteMonitorLog;
        private static ScanWorker _scan;

        #region 引擎事件（由主程序重写）
        public virtual void OPCTagData_TagDataOnChangeMIS(object sender, CustomeEvetnArgs e)
        { }

        public virtual void PlcStateEvent(object sender, PlcStateEvetnArgs e)
        { }

        public virtual void E_WriteLog(Enum_LogType t, string location, string content)
        { }
        #endregion

        #region 加载与启动
        /// <summary>
        /// 加载信号清单和设备清单，替换原有的信号存储（值回到初值）。errMsg 为空表示成功。
        /// </summary>
        public void LoadOPCData(DataTable tags, DataTable devices, int isDemo, int isWriteMonitorLog,
                                bool b1, bool b2, out string errMsg)
        {
            errMsg = "";
            try
            {
                IxraDex.DeviceDriver.You_All_Never_Know check = Never_Know.Hello_You_All_Never_Know;
                if (check == null)
                    throw new Exception("未设置程序校验方法！");
                if (string.IsNullOrEmpty(check(new string[0])))
                    throw new Exception("程序校验失败！");
                if (tags == null)
                    throw new Exception("信号清单为空！");
                if (devices == null)
                    throw new Exception("设备清单为空！");
                foreach (string col in new[] { "TagID", "工位号", "TagTypeCodeID", "TagTypeID", "ItemName", "ShaftID" })
                    if (!tags.Columns.Contains(col))
                        throw new Exception("信号清单缺少列：" + col);
                foreach (string col in new[] { "工位号", "设备IP" })
                    if (!devices.Columns.Contains(col))
                        throw new Exception("设备清单缺少列：" + col);

                var list = new List<TagFormat>();
                for (int i = 0; i < tags.Rows.Count; i++)
                {
                    DataRow row = tags.Rows[i];
                    string where = "信号清单第" + (i + 1) + "行";
                    string tagID = row["TagID"].ToString().Trim();
                    string opName = row["工位号"].ToString().Trim();
                    string code = row["TagTypeCodeID"].ToString().Trim();
                    string type = row["TagTypeID"].ToString().Trim().ToUpperInvariant();
                    if (tagID.Length == 0)
                        throw new Exception(where + "：TagID为空");
                    if (opName.Length == 0)
                        throw new Exception(where + "（" + tagID + "）：工位号为空");
                    int codeID;
                    if (!int.TryParse(code, out codeID))
                        throw new Exception(where + "（" + tagID + "）：TagTypeCodeID不是整数[" + code + "]");
                    EnumTagTypeID typeID;
                    switch (type)
                    {
                        case "B": typeID = EnumTagTypeID.B; break;
                        case "I": typeID = EnumTagTypeID.I; break;
                        case "R": typeID = EnumTagTypeID.R; break;
                        case "S": typeID = EnumTagTypeID.S; break;
                        default: throw new Exception(where + "（" + tagID + "）：未知的TagTypeID[" + type + "]");
                    }
                    list.Add(new TagFormat
                    {
                        TagID = tagID,
                        OpName = opName,
                        TagTypeCodeID = codeID,
                        TagTypeID = typeID,
                        ItemName = row["ItemName"].ToString().Trim(),
                        ShaftID = row["ShaftID"].ToString().Trim()
                    });
                }

                var devs = new List<Device>();
                foreach (DataRow row in devices.Rows)
                    devs.Add(new Device { OpName = row["工位号"].ToString().Trim(), IP = row["设备IP"].ToString().Trim() });

                TagStore.Load(list);
                lock (_engineLock)
                {
                    _owner = this;
                    _devices = devs;
                    _isWriteMonitorLog = isWriteMonitorLog;
                }
                Log(this, Enum_LogType.Info, "LoadOPCData", "加载信号完成：" + list.Count + "个信号，" + devs.Count + "台设备（内存模拟）");
            }
            catch (Exception ex)
            {
                errMsg = string.IsNullOrEmpty(ex.Message) ? ex.GetType().Name : ex.Message;
                Log(this, Enum_LogType.Error, "LoadOPCData", "加载信号失败：" + errMsg);
            }
        }

        /// <summary>启动扫描线程（每 ms 毫秒比较一次各信号值），各设备上线。再次调用时替换原扫描线程。</summary>
        public void StartServer(int ms)
        {
            if (ms < 1) ms = 1;
            var worker = new ScanWorker { Interval = ms };
            ScanWorker old;
            List<Device> devs;
            lock (_engineLock)
            {
                old = _scan;
                _scan = worker;
                _owner = this;
                devs = _devices;
            }
            if (old != null)
                old.Stop();

            TagStore.MarkAllScanned();
            worker.Thread = new Thread(() => ScanLoop(worker)) { IsBackground = true, Name = "PLC扫描" };
            worker.Thread.Start();
            Log(this, Enum_LogType.Info, "StartServer", "服务已启动，扫描周期" + ms + "ms");

            foreach (Device d in devs)
            {
                try { PlcStateEvent(this, new PlcStateEvetnArgs { IP = d.IP, OnLine = true }); }
                catch (Exception ex) { Log(this, Enum_LogType.Error, "PlcStateEvent", ex.Message); }
            }
        }

        /// <summary>每个信号以当前值触发一次变化事件（IsFirstValue = true）。</summary>
        public void First_TagMonitor()
        {
            foreach (TagFormat t in TagStore.Snapshot(null))
                RaiseChange(this, t, true);
        }

        private static void ScanLoop(ScanWorker worker)
        {
            while (!worker.StopEvent.WaitOne(worker.Interval))
            {
                List<TagFormat> changed;
                try { changed = TagStore.ScanChanges(); }
                catch (Exception) { continue; }
                PlcLinkForm owner = _owner;
                if (owner == null)
                    continue;
                foreach (TagFormat t in changed)
                    RaiseChange(owner, t, false);
            }
        }

        private static void RaiseChange(PlcLinkForm owner, TagFormat t, bool isFirst)
        {
            var args = new CustomeEvetnArgs
            {
                // The program compares bit signals with "1", so a bit arrives as the PLC's 1 or 0.
                TagValue = t.TagTypeID == EnumTagTypeID.B ? (object)((bool)t.Value ? 1 : 0) : t.Value,
                TagID = t.TagID,
                OpName = t.OpName,
                TagTypeCodeID = t.TagTypeCodeID,
                TagTypeID = t.TagTypeID,
                IsFirstValue = isFirst,
                ShaftID = t.ShaftID ?? "",
                ItemName = t.ItemName ?? ""
            };
            if (_isWriteMonitorLog == 1)
                Log(owner, Enum_LogType.Info, "TagMonitor",
                    (isFirst ? "初始值：" : "值变化：") + t.TagID + "[" + t.ItemName + "] = " + t.Value);
            try { owner.OPCTagData_TagDataOnChangeMIS(owner, args); }
            catch (Exception ex) { Log(owner, Enum_LogType.Error, "OPCTagData_TagDataOnChangeMIS", t.TagID + "：" + ex.Message); }
        }

        private static void Log(PlcLinkForm owner, Enum_LogType t, string location, string content)
        {
            if (owner == null)
                return;
            try { owner.E_WriteLog(t, location, content); }
            catch (Exception) { }
        }
        #endregion

        #region 静态读写
        /// <summary>读信号当前值（bool/int/double/string）；信号不存在时抛异常。</summary>
        public static object ReadPLC(int tagTypeCodeID, string opName)
        {
            return TagStore.Read(tagTypeCodeID, opName);
        }

        /// <summary>写信号（转换为信号的类型）；信号不存在或值不能转换时抛异常。</summary>
        public static void WritePLC(int tagTypeCodeID, string opName, object value)
        {
            TagStore.Write(tagTypeCodeID, opName, value);
        }

        /// <summary>某工位全部信号的快照：TagID → TagFormat（含当前值）。</summary>
        public static Dictionary<string, TagFormat> ReadPLC_GroupData_SingleTag(string opName)
        {
            var result = new Dictionary<string, TagFormat>();
            foreach (TagFormat t in TagStore.Snapshot(opName ?? ""))
                result[t.TagID] = t;
            return result;
        }

        /// <summary>停止扫描线程，各设备下线。</summary>
        public static void CloseDeviceConn()
        {
            ScanWorker worker;
            PlcLinkForm owner;
            List<Device> devs;
            lock (_engineLock)
            {
                worker = _scan;
                _scan = null;
                owner = _owner;
                devs = _devices;
            }
            if (worker == null)
                return;
            worker.Stop();
            if (owner == null)
                return;
            foreach (Device d in devs)
            {
                try { owner.PlcStateEvent(owner, new PlcStateEvetnArgs { IP = d.IP, OnLine = false }); }
                catch (Exception ex) { Log(owner, Enum_LogType.Error, "PlcStateEvent", ex.Message); }
            }
            Log(owner, Enum_LogType.Info, "CloseDeviceConn", "设备连接已关闭，扫描已停止");
        }
        #endregion
    }
}
