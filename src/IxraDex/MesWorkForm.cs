/*
 * Runs the weighing station's main window and the PLC signal handling behind it. At startup it
 * reads an Excel sheet of enabled devices and a template tag list, expands them into per-station
 * tags, loads them into the OPC base class, and starts the web service and background pollers. Tag
 * changes from the base class are queued to the thread pool and routed by tag type code in
 * MIS_Function. Part arrival starts or stops a per-station weight-curve collector. The work
 * request reads the part and prepares database records, and the save request reads the weight,
 * computes oil figures, closes the curve segment and answers the PLC. Curve collectors live in a
 * shared concurrent dictionary keyed by station name, and the sidebar swaps cached pages into the
 * content panel.
 */
using DC_A95;
using DeviceDriver_BasicData;
using MW_Log;
using IxraDex.Pages;
using NPOITest;
using OpcBasic;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IxraDex
{
    /// <summary>
    /// Subclass of PlcLinkForm that overrides its tag-change, connection-state and log callbacks,
    /// and uses its static ReadPLC/WritePLC with a tag type code plus a station name. Much of the
    /// state is static so that pool-thread callbacks and other classes can reach it without the
    /// instance.
    /// </summary>
    public class MesWorkForm : PlcLinkForm
    {
        /// <summary>
        /// Sidebar item that is currently highlighted. It stays null until the constructor's first
        /// SetActiveNav, which is why the reset step checks it.
        /// </summary>
        private Panel _activeNavPanel = null;

        #region 配置字段
        /// <summary>
        /// Upper limits passed to ThreadPool.SetMaxThreads in OnStart. Every tag change, connection
        /// event and barcode scan is queued as a pool work item.
        /// </summary>
        public static int workerThreads = 4000;
        public static int completionPortThreads = 2000;
        public static string BasicDataTableFile = ConfigurationManager.AppSettings["BasicDataTableFile"];
        /// <summary>
        /// Convert.ToInt32 turns a missing key (null) into 0. A non-numeric value throws while the
        /// static fields initialise, so the type fails to load. These int flags are compared with
        /// 1, so any other number means off.
        /// </summary>
        public static int IsDemoMesServer = Convert.ToInt32(ConfigurationManager.AppSettings["IsDemoMesServer"]);
        public static int IsAllowWrite = Convert.ToInt32(ConfigurationManager.AppSettings["IsAllowWrite"]);
        public static int IsWriteMonitorLog = Convert.ToInt32(ConfigurationManager.AppSettings["IsWriteMonitorLog"]);
        public static int IsWriteLog4 = Convert.ToInt32(ConfigurationManager.AppSettings["IsWriteLog4"]);
        public static string ConnectionString = ConfigurationManager.AppSettings["ConnectionString"];
        public static string AuthorizationSet = ConfigurationManager.AppSettings["AuthorizationSet"];
        public static int WebApi_Port = Convert.ToInt32(ConfigurationManager.AppSettings["WebApi_Port"]);
        public static string WebApi_ReqUrl = ConfigurationManager.AppSettings["WebApi_ReqUrl"];
        /// <summary>
        /// Station label used for logs and alarm queries. An absent key becomes empty rather than
        /// null, so the constructor skips the title update.
        /// </summary>
        public static string Curr_Station = ConfigurationManager.AppSettings["Curr_Station"] ?? "";
        /// <summary>
        /// Only the exact value "Ground" selects ground mode in GetWeighingType. "Hanging", any
        /// other text, or a missing key all give the hanging before/after split.
        /// </summary>
        public static string WeighingType = ConfigurationManager.AppSettings["WeighingType"] ?? "Hanging";

        /// <summary>
        /// Parsed with TryParse, so a missing or malformed value falls back to 0 (scanner off)
        /// instead of failing startup.
        /// </summary>
        public static int IsUseBarcode = int.TryParse(ConfigurationManager.AppSettings["IsUseBarcode"], out int _ub) ? _ub : 0;
        public static string OP10BarCOM = ConfigurationManager.AppSettings["OP10BarCOM"] ?? "";
        public static string OP20BarCOM = ConfigurationManager.AppSettings["OP20BarCOM"] ?? "";
        /// <summary>
        /// Same fallback pattern: 9600 when the key is absent or not an integer.
        /// </summary>
        public static int BarcodeBaudRate = int.TryParse(ConfigurationManager.AppSettings["BarcodeBaudRate"], out int _bb) ? _bb : 9600;

        /// <summary>
        /// Rebuilt in OnStart from the enabled device rows, one entry per row in sheet order. A
        /// station listed twice appears twice here.
        /// </summary>
        public static List<string> StationOpNames = new List<string>();
        /// <summary>
        /// Maps a station name to "station-source" text, ignoring case. For a repeated station the
        /// last row wins.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, string> StationDisplayNames
            = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set only when the weighing page is first built in LoadContentByNav. Signal handlers
        /// reach it through ?., so signals that arrive before the page exists are still processed,
        /// just without UI updates.
        /// </summary>
        public static UC_Weighing WeighingPage = null;
        public static Color color_Syriro = Color.FromArgb(0, 44, 101);
        public static Color color_Good = Color.FromArgb(132, 185, 235);
        public static Color color_Wait = Color.FromArgb(240, 230, 140);
        public static Color color_Bad = SystemColors.ActiveBorder;
        public static Color color_Grey = Color.FromArgb(192, 192, 192); // 等待/未初始化灰
        public static Color color_Green = Color.FromArgb(22, 161, 136);
        public static Color color_Yellow = Color.FromArgb(246, 227, 74);
        public static Color color_Red = Color.FromArgb(255, 0, 0);
        public static Color color_Blue_FJ = Color.FromArgb(19, 34, 122);
        public static Color color_White_FJ = Color.White;
        public static Color color_Control = SystemColors.Control;
        /// <summary>
        /// Written by the polling thread in CommunicationCheckOnLine and read by the one-second
        /// timer.
        /// </summary>
        public static bool OnLine_Sql = false;
        public static string Curr_UserName = "";
        public static string Curr_LoginID = "";
        public static string Curr_UserPassWord = "";
        /// <summary>
        /// Created in OnStart on the configured WebApi_Port and kept here so it stays referenced.
        /// </summary>
        public static WebApi.InitServer initServer = null;

        // 曲线采集器状态（每个工位一个）
        private static readonly ConcurrentDictionary<string, CurveCollectorState> _curveCollectors
            = new ConcurrentDictionary<string, CurveCollectorState>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Per-station curve state shared between the signal thread that starts and stops it and
        /// its own worker thread. Lifecycle: created running; IsRunning is cleared to stop
        /// sampling; IsSegmentEnded is set once the database segment is closed; then the state is
        /// removed from _curveCollectors.
        /// </summary>
        private class CurveCollectorState
        {
            public string OpName;
            /// <summary>
            /// Database id returned by Curve_StartSegment. It is positive for every registered
            /// state, because a non-positive id aborts the start.
            /// </summary>
            public long SegmentId;
            public System.Threading.Thread WorkerThread;
            /// <summary>
            /// volatile so the worker's loop check sees the false written by StopSampling on
            /// another thread without taking a lock.
            /// </summary>
            public volatile bool IsRunning;
            /// <summary>
            /// Checked and set by CurveCollector_EndSegment, so a later call on the same state
            /// skips a second Curve_EndSegment.
            /// </summary>
            public bool IsSegmentEnded;
            public bool IsWaitingSave;   // 收到请求保存信号，由保存流程统一结束
            public int SeqNo;            // 采样序号（从1开始递增）
            /// <summary>
            /// Guards Buffer. The worker appends to it, and both the worker and
            /// CurveCollector_Flush drain it. Whichever takes the lock first takes the points, so
            /// each point is handed to Curve_WritePoints once.
            /// </summary>
            public readonly object BufferLock = new object();
            public readonly List<CurveSamplePoint> Buffer = new List<CurveSamplePoint>();
        }

        /// <summary>
        /// Strict flag test: true only for exactly "true" or "1". "True", " 1" or "yes" give false,
        /// which is why callers lower-case the value first.
        /// </summary>
        public static bool ValueT(string value)
        {
            bool result = false;
            // The non-short-circuit | evaluates both comparisons. With plain string equality the
            // result is the same as with ||.
            if (value == "true" | value == "1")
                result = true;
            return result;
        }

        /// <summary>
        /// Holds one page instance per section key, built on the first visit and reused afterwards,
        /// so each page keeps its state between sidebar switches.
        /// </summary>
        private readonly Dictionary<string, System.Windows.Forms.UserControl> _pageCache = new Dictionary<string, System.Windows.Forms.UserControl>();
        public static int Curr_AID = 0;
        private System.Windows.Forms.Timer timer_OnLine_Show;
        private System.Windows.Forms.Timer timer_Clock;
        private System.ComponentModel.IContainer components = null;
        private Panel pnl_TopBar;
        private Panel pnl_TopBarRight;
        private Label lbl_SystemTitle;
        private Label lbl_DateTime;
        private Label lbl_UserName;
        private Panel pnl_SqlIndicator;
        private Label lbl_SqlStatus;
        private Panel pnl_Sidebar;
        private Panel pnl_SidebarScroll;
        private Panel pnl_NavWeighing;
        private Label lbl_NavWeighing;
        private Panel pnl_NavUserMgmt;
        private Label lbl_NavUserMgmt;
        private Panel pnl_NavWorkpiece;
        private Label lbl_NavWorkpiece;
        private Panel pnl_NavTool;
        private Label lbl_NavTool;
        private Panel pnl_NavReport;
        private Label lbl_NavReport;
        private Panel pnl_NavStation;
        private Label lbl_NavStation;
        private Panel pnl_NavStatistics;
        private Label lbl_NavStatistics;
        private Panel pnl_NavSettings;
        private Label lbl_NavSettings;
        private Panel pnl_NavLog;
        private Label lbl_NavLog;
        private Panel pnl_NavPLC;
        private Label lbl_NavPLC;
        private Panel pnl_NavFullscreen;
        private Label lbl_NavFullscreen;
        private Panel pnl_NavClose;
        private Label lbl_NavClose;
        private Panel pnl_NavActiveIndicator;
        private Panel panel_Alarm;
        private Label label_Alarm;
        private Label lbl_AlarmIcon;
        private Panel pnl_Content;

        #endregion

        #region OPC数据回调（对接MesWork引擎）
        private void MIS_Device(object e)
        {
            PlcStateEvetnArgs plcState = (PlcStateEvetnArgs)e;
            string ip = plcState.IP.ToString();
        }
        #endregion

        #region 启动系统（核心对接MesWork引擎）
        protected override void OnShown(EventArgs e)
        { }

        /// <summary>
        /// Startup sequence, called from the constructor before InitializeComponent, so no controls
        /// exist while it runs. Order matters: tags are built and loaded before the server starts
        /// and before the first monitor pass. A load error shows a message and kills the process
        /// rather than continuing with partial signals.
        /// </summary>
        public void OnStart(params object[] o)
        {
            //初始化线程池
            ThreadPool.SetMaxThreads(workerThreads, completionPortThreads);

            //设置程序校验方法
            Never_Know.Hello_You_All_Never_Know = new IxraDex.DeviceDriver.You_All_Never_Know(Hello_You_All_Never_Know);

            //读取变量清单，构造变量及设备模型
            (DataTable dtTag, DataTable dtDevice) = BuildSignalTable(BasicDataTableFile);

            // The station list comes from the same enabled device rows that BuildSignalTable
            // expands, so it matches the stations that have tags. Example: a row with 工位号 "OP10"
            // adds "OP10" and a display text of "OP10-" plus its source.
            StationOpNames = new List<string>();
            StationDisplayNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in dtDevice.Rows)
            {
                // Both values are trimmed so stray spaces in the sheet do not create distinct
                // station names. A DBNull cell becomes an empty string through ToString.
                string opName  = row["工位号"].ToString().Trim();
                string plcType = row["数据来源"].ToString().Trim();
                StationOpNames.Add(opName);
                StationDisplayNames[opName] = $"{opName}-{plcType}";
            }

            // The demo and monitor-log flags go straight from config. A non-empty errMsg is the
            // only failure signal checked here.
            LoadOPCData(dtTag, dtDevice, IsDemoMesServer, IsWriteMonitorLog, true, false, out string errMsg);
            if (errMsg.Length > 0)
            {
                MessageBox.Show("加载信号产生错误,程序不能启动！！错误：" + errMsg);
                // Kill ends the process at once, skipping FormClosing, so nothing after this line
                // runs. The modal message box has already been closed by then.
                Process.GetCurrentProcess().Kill();
            }
            System.Threading.Thread.Sleep(200);
            StartServer(2000);

            System.Threading.Thread.Sleep(200);
            First_TagMonitor();

            //报警显示轮询线程
            System.Threading.Thread tAlarm = new System.Threading.Thread(Loop_SelectAlarmShow);
            // Runs as a background thread, so it does not keep the process alive. It executes
            // Loop_SelectAlarmShow for the life of the process.
            tAlarm.IsBackground = true;
            tAlarm.Start();

            //初始化WebApi服务
            initServer = new WebApi.InitServer(WebApi_Port);

            // This start log is written only after every step above has completed. The response id
            // out parameter is discarded.
            B_DB_Opera.SaveLog_Request(Curr_Station, Log_Type.ZK_Login, "", Log_FromAndTo.ZK, Log_FromAndTo.ZK,
                                       $"称重系统启动成功！WebPort:[{WebApi_Port}]", out _, "");
        }

        /// <summary>
        /// Expands a per-station tag template: every enabled signal row is copied once for every
        /// enabled device row. Example: enabled devices OP10 and OP20 with 30 enabled signals give
        /// 60 rows. A template TagID "X" becomes "OP10_X" and "OP20_X", and each copy carries its
        /// device's station, source, IP and DB. The device table returned is the filtered one.
        /// </summary>
        private static (DataTable tagDt, DataTable deviceDt) BuildSignalTable(string excelFile)
        {
            // CopyToDataTable throws InvalidOperationException when Select returns no rows. So a
            // sheet with no row whose 是否启用 is '1' stops startup with an exception instead of
            // producing an empty table.
            DataTable dtDevice = ExeclHelper
                .ExcelToDataTable(excelFile, "设备类型对应表", true)
                .Select("是否启用='1'")
                .CopyToDataTable();

            DataTable tagOrigin = ExeclHelper.ExcelToDataTable(excelFile, "MES_基本变量原始数据", true)
                                        .Select("是否启用='1'")
                                        .CopyToDataTable();

            // Clone copies only the schema, so the template sheet must already contain the 工位号,
            // 数据来源, IP and DBName columns assigned below. A missing column throws
            // ArgumentException.
            DataTable dtTag = tagOrigin.Clone();

            foreach (DataRow devRow in dtDevice.Rows)
            {
                string opName  = devRow["工位号"].ToString().Trim();
                string plcType = devRow["数据来源"].ToString().Trim();
                string ip      = devRow["设备IP"].ToString().Trim();
                string dbName  = devRow["DB"].ToString().Trim();

                foreach (DataRow sigRow in tagOrigin.Rows)
                {
                    DataRow newRow = dtTag.NewRow();
                    // Copies by column index, which works because dtTag is a clone of tagOrigin
                    // with identical column order.
                    for (int i = 0; i < tagOrigin.Columns.Count; i++)
                        newRow[i] = sigRow[i];

                    // Prefixing with the station keeps TagIDs distinct across stations, provided
                    // template TagIDs are unique and station names differ.
                    newRow["TagID"]    = opName + "_" + sigRow["TagID"].ToString().Trim();
                    newRow["工位号"]   = opName;
                    newRow["数据来源"] = plcType;
                    newRow["IP"]       = ip;
                    newRow["DBName"]   = dbName;
                    dtTag.Rows.Add(newRow);
                }
            }

            return (dtTag, dtDevice);
        }

        /// <summary>OPC标签值变化回调</summary>
        public override void OPCTagData_TagDataOnChangeMIS(object sender, CustomeEvetnArgs e)
        {
            // Hands each change to the thread pool so the caller is not blocked by database or PLC
            // work. As a result, changes can be processed concurrently and out of order, including
            // two for the same station.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(MIS_Function), e);
        }
        /// <summary>PLC连接状态变化回调</summary>
        public override void PlcStateEvent(object sender, PlcStateEvetnArgs eState)
        {
            // Connection state changes are queued the same way and handled by MIS_Device.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(MIS_Device), eState);
        }
        /// <summary>日志事件</summary>
        public override void E_WriteLog(Enum_LogType t, string location, string content)
        {
            // Drops any message containing that call marker before it reaches the logger.
            // Everything else is logged with the location wrapped in "<[<" and ">]>".
            if (content.Contains("GetTagIDByTagTypeCodeID()，"))
                return;
            WriteLog_Info(t.ToString(), "<[<" + location + ">]>" + content);
        }
        #endregion

        #region 主函数（登录→启动MesWorkForm）
        /// <summary>
        /// Windows Forms needs the main thread in a single-threaded apartment for dialogs and the
        /// clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Requests the named mutex with initial ownership. createdNew is false when another
            // process already holds the name; that instance then shows a message and returns
            // before any form is built.
            Mutex mutex = new Mutex(true, "MES_PWT_A95", out bool createdNew);
            if (!createdNew)
            {
                MessageBox.Show("MES采集系统 已经在运行！不可重复启动！");
                return;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // The constructor runs the login dialog and OnStart inside this call, so a cancelled
            // login kills the process before Run starts its loop. Temp.mesWorkForm holds the
            // instance for other classes.
            System.Windows.Forms.Application.Run(Temp.mesWorkForm = new MesWorkForm());
            // Keeps the mutex referenced until Run returns, so the garbage collector cannot
            // finalise it and release the name while the window is open.
            GC.KeepAlive(mutex);
        }
        #endregion

        #region 回调函数
        /// <summary>
        /// Assigned to Never_Know.Hello_You_All_Never_Know in OnStart. It ignores args and returns
        /// two fresh GUID strings joined together: 72 characters, different on every call.
        /// </summary>
        private string Hello_You_All_Never_Know(string[] args)
        {
            string temp = Guid.NewGuid().ToString() + Guid.NewGuid().ToString();
            return temp;
        }
        #endregion

        #region 公有方法
        /// <summary>带配置判断的PLC写入（受IsAllowWrite控制）</summary>
        public static void WritePLC_IF(int tagTypeCodeID, string stationName, object value)
        {
            // Only the exact value 1 allows writes. With any other setting every write below
            // becomes a silent no-op: the heartbeat echo, the work and save answers, the error
            // codes and the barcode pulse. The database side still runs.
            if (IsAllowWrite == 1)
            {
                PlcLinkForm.WritePLC(tagTypeCodeID, stationName, value);
            }
        }

        /// <summary>日志写入（受IsWriteLog4控制）</summary>
        public static void WriteLog_Info(string type, string msg, Exception ex = null)
        {
            // Same gate for logging: when IsWriteLog4 is not 1 nothing reaches LoggerHelper,
            // including the exceptions caught in MIS_Function.
            if (IsWriteLog4 == 1)
                LoggerHelper.Info(type, msg, ex);
        }
        #endregion

        #region 数据库在线检测
        /// <summary>后台线程每5秒检测一次SQL连接状态</summary>
        private void CommunicationCheckOnLine()
        {
            // Background thread with no exit condition; it stops only with the process. OnLine_Sql
            // takes the boolean result of a "select getdate()" every five seconds. A poll that
            // throws leaves the previous value in place. Together with the one-second timer, a
            // change appears on screen within about six seconds.
            new System.Threading.Thread(() =>
            {
                while (true)
                {
                    try
                    {
                        OnLine_Sql = DataLinkMesWork.SQLCommon.ExecuteDataTable("select getdate()", ConnectionString, out DataTable _, out string _);
                    }
                    catch (Exception) { }
                    System.Threading.Thread.Sleep(5000);
                }
            })
            { IsBackground = true }.Start();
        }
        #endregion

        #region 主窗体
        /// <summary>
        /// Construction order is login dialog, startup, controls, then timers, database polling,
        /// barcode hookup and finally the weighing page. Any login result other than OK kills the
        /// process, so a half-built form is never returned.
        /// </summary>
        public MesWorkForm()
        {
            Frm_Login loginForm = new Frm_Login();
            if (loginForm.ShowDialog() == DialogResult.OK)
            { }
            else
            {
                Process.GetCurrentProcess().Kill();
                return;
            }
            OnStart();
            InitializeComponent();
            // Some helpers (ShowSignal, the weighing page's UpdateSignal and UpdateAuxInfo) write
            // control text and colours without marshalling. This turns off the check that would
            // otherwise throw when a background thread calls them.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            this.IsMdiContainer = false;
            LoadWindowIcon();

            lbl_UserName.Text = "操作员：" + Curr_UserName;
            if (!string.IsNullOrEmpty(Curr_Station))
                this.Text = "称重数据采集分析管理系统 - " + Curr_Station;

            // These intervals repeat the values set in InitializeComponent. Enabling the timers
            // here starts both on the UI thread.
            timer_OnLine_Show.Interval = 1000;
            timer_OnLine_Show.Enabled = true;
            timer_Clock.Interval = 1000;
            timer_Clock.Enabled = true;
            CommunicationCheckOnLine();

            // 初始化条码枪管理器
            if (IsUseBarcode == 1)
            {
                // Init runs before the callback is assigned. Each scan is moved to the thread
                // pool, and exceptions from Barcode_HandleScan are swallowed there, so they do not
                // propagate back into BarcodeManager.
                BarcodeManager.Init();
                BarcodeManager.OnBarcodeScanned = (opName, barcode) =>
                {
                    System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { Barcode_HandleScan(opName, barcode); } catch { }
                    });
                };
            }

            // 默认加载称重作业页
            SetActiveNav(pnl_NavWeighing);
        }
        /// <summary>
        /// Click handler shared by each sidebar panel and its inner label; a label click maps to
        /// its parent panel so the Tag lookup is the same. Routing is by substring of the Tag text.
        /// "退出" exits, and "PLC" opens a new non-modal OpcForm owned by this window on every click.
        /// Anything else becomes the active page.
        /// </summary>
        private void Nav_Click(object sender, EventArgs e)
        {
            Panel navPanel;
            if (sender is Label lbl) navPanel = lbl.Parent as Panel;
            else navPanel = sender as Panel;
            if (navPanel == null) return;
            string tag = navPanel.Tag?.ToString() ?? "";

            if (tag.Contains("退出"))
            {
                DoClose();
            }
            else if (tag.Contains("PLC"))
            {
                new OpcForm(IsDemoMesServer, "MW Scout").Show(this);
            }
            else if (tag.Contains("日志"))
            {
                SetActiveNav(navPanel);
            }
            else
            {
                SetActiveNav(navPanel);
            }
        }

        /// <summary>
        /// Restores the previous item's colours, highlights the new one, moves the 4-pixel
        /// indicator to its Top, then loads its page. The indicator and the nav panels share
        /// pnl_SidebarScroll as parent, so copying Top lines them up in the same coordinates.
        /// </summary>
        private void SetActiveNav(Panel navPanel)
        {
            // 重置旧选中
            if (_activeNavPanel != null)
            {
                // These colours must match the sidebar background and label colour set in
                // InitializeComponent so a deselected item blends back in.
                _activeNavPanel.BackColor = Color.FromArgb(30, 58, 95);
                foreach (Control c in _activeNavPanel.Controls)
                    if (c is Label l) l.ForeColor = Color.FromArgb(148, 163, 184);
            }
            // 设置新选中
            _activeNavPanel = navPanel;
            _activeNavPanel.BackColor = Color.FromArgb(42, 74, 111);
            foreach (Control c in _activeNavPanel.Controls)
                if (c is Label l) l.ForeColor = Color.White;
            // 左侧高亮指示条
            pnl_NavActiveIndicator.Top = navPanel.Top;
            pnl_NavActiveIndicator.Visible = true;

            // 按Tag加载内容
            LoadContentByNav(navPanel.Tag?.ToString() ?? "");
        }

        /// <summary>
        /// Clears the content panel and shows the cached page for the Tag. Controls.Clear removes
        /// the previous page without disposing it, so it can be added back later with its state
        /// intact. The checks are substring tests applied in this order. Example: "⚖\n称重作业"
        /// contains "称重" and gives key "weighing". A Tag that matches none leaves the panel empty.
        /// </summary>
        private void LoadContentByNav(string navTag)
        {
            pnl_Content.Controls.Clear();
            string key = "";
            UserControl page = null;

            if (navTag.Contains("称重"))
            {
                key = "weighing";
                if (!_pageCache.ContainsKey(key))
                {
                    var p = new UC_Weighing();
                    _pageCache[key] = p;
                    // Only the first weighing page is published to WeighingPage. Later visits
                    // reuse that cached instance, so the static reference keeps pointing at the
                    // page on screen.
                    WeighingPage = p;
                }
            }
            else if (navTag.Contains("用户"))
            {
                key = "user";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_UserMgmt();
            }
            else if (navTag.Contains("工件"))
            {
                key = "workpiece";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_WorkpieceMgmt();
            }
            else if (navTag.Contains("工具"))
            {
                key = "tool";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_ToolMgmt();
            }
            else if (navTag.Contains("报告"))
            {
                key = "report";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_Report();
            }
            else if (navTag.Contains("过站"))
            {
                key = "station";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_StationRecord();
            }
            else if (navTag.Contains("统计"))
            {
                key = "statistics";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_Statistics();
            }
            else if (navTag.Contains("设置"))
            {
                key = "settings";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_SystemSettings();
            }
            else if (navTag.Contains("日志"))
            {
                key = "log";
                if (!_pageCache.ContainsKey(key)) _pageCache[key] = new UC_LogRecord();
            }

            if (!string.IsNullOrEmpty(key) && _pageCache.ContainsKey(key))
            {
                page = _pageCache[key];
                // Dock Fill sizes the page to pnl_Content inside its 8-pixel padding.
                page.Dock = DockStyle.Fill;
                pnl_Content.Controls.Add(page);
            }
        }

        /// <summary>SQL连接状态指示（每1秒刷新）</summary>
        private void timer_OnLine_Show_Tick(object sender, EventArgs e)
        {
            // Reads the flag the polling thread writes. A stale read only delays the colour change
            // by one tick.
            if (OnLine_Sql)
            {
                pnl_SqlIndicator.BackColor = Color.FromArgb(16, 185, 129); // 绿=在线
            }
            else
            {
                pnl_SqlIndicator.BackColor = Color.FromArgb(239, 68, 68);  // 红=离线
            }
        }

        /// <summary>系统时钟（每1秒刷新）</summary>
        private void timer_Clock_Tick(object sender, EventArgs e)
        {
            // A Forms timer ticks on the UI thread, so the label is set directly. The time uses a
            // 24-hour clock with seconds.
            lbl_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void MesWorkForm_Load(object sender, EventArgs e)
        { }

        /// <summary>
        /// Cancels every close request, including the title-bar button and Alt+F4. The only way out
        /// is DoClose, which kills the process without going through this handler.
        /// </summary>
        private void MesWorkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
        }
        /// <summary>退出程序（确认→停止轮询→写日志→杀进程）</summary>
        private void DoClose()
        {
            // Cancel leaves everything running. On OK, the timers, device connections and barcode
            // ports are shut down and the logout is logged before Kill, because Kill ends the
            // process without any further shutdown code.
            DialogResult res = MessageBox.Show("是否确认退出程序？", "退出",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res == DialogResult.OK)
            {
                timer_OnLine_Show.Enabled = false;
                timer_Clock.Enabled = false;
                PlcLinkForm.CloseDeviceConn();
                BarcodeManager.Shutdown();
                B_DB_Opera.SaveLog_Request(Curr_Station, Log_Type.ZK_Login, "", Log_FromAndTo.ZK, Log_FromAndTo.ZK,
                                           $"用户[{Curr_UserName}({Curr_LoginID})]退出称重系统", out _, "");
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>切换全屏（侧栏按钮）</summary>
        private void btn_ToggleFullscreen_Click(object sender, EventArgs e)
        {
            // Toggles between a borderless window covering the primary screen and a normal
            // maximised window. The label names the mode the next click will switch to; after
            // going borderless it reads 窗口.
            if (this.FormBorderStyle == FormBorderStyle.None)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.WindowState = FormWindowState.Maximized;
                lbl_NavFullscreen.Text = "▣\n全屏";
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Normal;
                // Setting Bounds after WindowState Normal makes the borderless window cover the
                // whole primary screen, taskbar area included.
                this.Bounds = Screen.PrimaryScreen.Bounds;
                lbl_NavFullscreen.Text = "▣\n窗口";
            }
        }
        #endregion

        #region 窗口图标
        /// <summary>设置主窗体图标</summary>
        private void LoadWindowIcon()
        {
            IconHelper.ApplyIcon(this);
        }

        #endregion

        #region 报警显示轮询
        /// <summary>每秒查询报警数量，显示在底部报警栏</summary>
        private void Loop_SelectAlarmShow()
        {
            // Endless polling on the background thread started in OnStart: about one query per
            // second plus the query time. Exceptions from the query itself are swallowed as well.
            while (true)
            {
                try
                {
                    B_DB_Opera.Query_AlarmData(Curr_Station, out int num, out string detail);
                    // The bar is changed on the UI thread; before the window has a handle this
                    // throws and the next second tries again.
                    BeginInvoke(new Action(() =>
                    {
                        // A positive count shows the count and detail on red. Zero or less clears
                        // the text and restores the bar's normal colour.
                        if (num > 0)
                        {
                            label_Alarm.Text = $"({num})    {detail}";
                            panel_Alarm.BackColor = Color.Red;
                        }
                        else
                        {
                            label_Alarm.Text = "";
                            panel_Alarm.BackColor = Color.FromArgb(30, 58, 95);
                        }
                    }));

                }
                catch (Exception) { }
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion

        #region 信号显示辅助
        /// <summary>通过控件名后缀获取TagTypeCodeID并刷新控件值</summary>
        /// <param name="c">显示控件（TextBox/Panel/Button）</param>
        /// <param name="opName">工位号</param>
        public void ShowSignal(System.Windows.Forms.Control c, string opName)
        {
            // Controls opt in by name: the name must contain "_Show_" and its fourth '_' part must
            // be the tag type code. Example: "txt_Show_OP10_44" splits into txt, Show, OP10 and
            // 44, and reads code 44 for opName. The parse sits outside the try, so a name whose
            // fourth part is missing or not numeric throws to the caller.
            if (!c.Name.Contains("_Show_"))
                return;
            int tagTypeCodeID = Convert.ToInt32(c.Name.Split('_')[3]);
            // Only TextBoxes are updated by this overload; other controls with a matching name are
            // ignored. A failed read shows a fixed message instead of a value.
            if (c is TextBox)
            {
                try
                {
                    c.Text = PlcLinkForm.ReadPLC(tagTypeCodeID, opName).ToString();
                }
                catch (Exception) { c.Text = "不存在该信号！"; }
            }
        }

        /// <summary>按tagTypeCodeID刷新指定控件值（用于监视界面）</summary>
        public void ShowSignal(System.Windows.Forms.Control c, int tagTypeCodeID, string opName)
        {
            if (c is Panel)
            {
                try
                {
                    // Normalises the value to text: "True"/"true" becomes "1" and "False"/"false"
                    // becomes "0", so booleans and 1/0 behave alike. Only the resulting exact "1"
                    // lights Lime; anything else, or a failed read, shows grey. Controls that are
                    // not Panels are left untouched.
                    c.BackColor = PlcLinkForm.ReadPLC(tagTypeCodeID, opName).ToString().ToLower().Replace("true", "1").Replace("false", "0") == "1" ? Color.Lime : color_Grey;
                }
                catch (Exception) { c.BackColor = color_Grey; }
            }
        }
        #endregion

        #region 其他工具方法
        /// <summary>读取指定工位所有变量，返回ConcurrentDictionary</summary>
        public static ConcurrentDictionary<string, TagFormat> ReadPLC_OpName(string opName)
        {
            // Copies the station's grouped values into a new dictionary; TryAdd skips a repeated
            // key. Any exception, including a value that is not a TagFormat, returns null instead
            // of a partial dictionary, so callers must check for null.
            try
            {
                ConcurrentDictionary<string, TagFormat> dics = new ConcurrentDictionary<string, TagFormat>();
                var values = PlcLinkForm.ReadPLC_GroupData_SingleTag(opName);
                foreach (var kvp in values)
                {
                    string key = kvp.Key;
                    TagFormat t = (TagFormat)kvp.Value;
                    dics.TryAdd(key, t);
                }
                return dics;
            }
            catch (Exception) { return null; }
        }
        #endregion

        #region 功能逻辑
        /// <summary>OPC值变化事件回调（OnTagDataOnChange）</summary>
        private void MIS_Function(object e)
        {
            // Pool-thread handler for one tag change. Values are first turned into text. The alarm
            // range is then handled, and the switch picks the station workflow by tag type code.
            // Exceptions are caught and logged, so a failing handler does not escape to the pool
            // thread.
            try
            {
                CustomeEvetnArgs args = (CustomeEvetnArgs)e;
                // A null value ends processing before any field is read.
                if (args.TagValue == null) return;

                string tagID = args.TagID.ToString();
                string opName = args.OpName.ToString();
                int tagTypeCodeID = (int)args.TagTypeCodeID;
                EnumTagTypeID tagTypeID = (EnumTagTypeID)args.TagTypeID;
                string isFirstValue = args.IsFirstValue.ToString().ToLower();
                string shaftID = args.ShaftID.ToString();
                string itemName = args.ItemName.ToString();

                string tagValue;
                // R-type values go through Convert.ToInt32, so a numeric 1.0 becomes "1". A
                // fractional double rounds to the nearest integer with ties to even, so 2.5 gives
                // "2". Other types use ToString unchanged.
                if (tagTypeID == EnumTagTypeID.R)
                    tagValue = Convert.ToInt32(args.TagValue).ToString();
                else
                    tagValue = args.TagValue.ToString();

                // ---- 报警事件（TagTypeCodeID 900~1999）----
                if (tagTypeCodeID >= 900 && tagTypeCodeID < 2000)
                {
                    // First values after connecting are skipped, so an alarm already active at
                    // startup is not recorded as a new start. Codes in this range still reach the
                    // switch below, which has no case for them.
                    if (ValueT(isFirstValue))
                        return;

                    // Strips "_Alarm" from the station name, so "OP10_Alarm" becomes "OP10" for
                    // the alarm tables.
                    string alarmOpName = opName.Replace("_Alarm", "");

                    // "1" starts an alarm; any other value, including "0", ends it.
                    if (tagValue == "1")
                        B_DB_Opera.Event_Alarm_Start(alarmOpName, tagTypeCodeID, itemName, shaftID, tagID);
                    else
                        B_DB_Opera.Event_Alarm_End(alarmOpName, tagTypeCodeID, itemName, shaftID, tagID);
                }

                // Only these five codes act; any other code passes through with no effect. Cases
                // 0x2, 0xE and 0xCB also act on first values, while 0x2C and 0x13 ignore them, and
                // their return leaves MIS_Function entirely.
                switch (tagTypeCodeID)
                {
                    // ---- 0x2: 工件到位信号 ----
                    case 0x2:
                        // A rising part-arrival signal starts the weight curve. Any other value
                        // stops it, and CurveCollector_Stop leaves the segment open when a save is
                        // pending.
                        if (tagValue == "1")
                        {
                            WeighingPage?.AppendLog($"[{opName}] 工件到位信号触发");
                            CurveCollector_Start(opName);
                        }
                        else
                        {
                            CurveCollector_Stop(opName);
                        }
                        break;

                    // ---- 0xE: PLC心跳 → 原值回传 ----
                    case 0xE:
                        // Echoes the received value unchanged to code 15, subject to IsAllowWrite.
                        WritePLC_IF(15, opName, tagValue);
                        break;

                    // ---- 0x2C: 请求工作信号（核心称重逻辑）----
                    case 0x2C:
                        // 0x2C is 44, the code named in the work-request log. It is ignored as a
                        // first value so a request already high at startup does not start a cycle.
                        // The falling edge writes false to code 66, clearing what the success path
                        // sets.
                        if (ValueT(isFirstValue)) return;
                        if (tagValue == "1")
                        {
                            WeighingPage?.AppendLog($"[{opName}] PLC请求工作，开始处理...");
                            Weighing_HandleRequestWork(opName, tagID);
                        }
                        else
                        {
                            WritePLC_IF(66, opName, false);
                        }
                        break;

                    // ---- 0x13: 请求保存信号（核心保存逻辑）----
                    case 0x13:
                        // 0x13 is 19, the code named in the save-request log; first values are
                        // ignored here too.
                        if (ValueT(isFirstValue)) return;
                        if (tagValue == "1")
                        {
                            // Sampling stops before the save reads its weight. IsWaitingSave is
                            // set first, so a part-arrival reset that lands meanwhile leaves the
                            // segment for the save flow to close with its record id.
                            CurveCollector_StopSampling(opName, waitingSave: true);
                            WeighingPage?.AppendLog($"[{opName}] PLC请求保存数据...");
                            Weighing_HandleRequestSave(opName, tagID);
                        }
                        else
                        {
                            // 清除保存完成信号及结果
                            WritePLC_IF(20, opName, false);
                            // Both result codes are cleared when the request falls, mirroring the
                            // pair written at the end of a save.
                            WritePLC_IF(21, opName, false);
                        }
                        break;

                    // ---- 0xCB: 工位设备状态变化 ----
                    case 0xCB:
                        // The raw value text is passed on unchanged.
                        B_DB_Opera.Event_DeviceStatus_Change(opName, tagValue);
                        break;
                }
            }
            catch (Exception ex) { WriteLog_Info("MIS_Function", "信号处理异常：" + ex.Message, ex); }
        }

        /// <summary>将 opName 映射为称重类型（地面/空中放油前/空中放油后）</summary>
        private string GetWeighingType(string opName)
        {
            // Exact, case-sensitive comparisons. "Ground" gives ground for every station.
            // Otherwise only a station named exactly "OP10" is before-oil; all others, such as
            // "OP20" or "op10", are after-oil.
            if (WeighingType == "Ground") return "地面";
            // Hanging 模式：OP10 → 放油前，其他 → 放油后
            return opName == "OP10" ? "放油前" : "放油后";
        }

        /// <summary>处理PLC请求工作信号（读取工件、查询参数、写PLC）</summary>
        private void Weighing_HandleRequestWork(string opName, string tagID)
        {
            // The request log comes first so that its requestID ties together every later response
            // line for this cycle, failures included.
            B_DB_Opera.SaveLog_Request(opName, Log_Type.ZK_MesHandler, "MIS_Function", Log_FromAndTo.ZK, Log_FromAndTo.ZK,
                $"触发信号【44-请求工作】", out long requestID, "");
            try
            {
                var engineNo = DC_A95.PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(10, opName));
                var model = DC_A95.PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(11, opName));
                var workOrder = DC_A95.PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(39, opName));
                var pallet = DC_A95.PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(80, opName));
                B_DB_Opera.SaveLog_Response($"【{opName}】读取工件：发动机={engineNo}，机型={model}，工单={workOrder}，托盘={pallet}", requestID);

                // Without a weighing page the index defaults to 1, and the UI calls are skipped
                // through ?.
                int stationIdx = WeighingPage?.GetStationIndex(opName) ?? 1;
                WeighingPage?.UpdateStationInfo(stationIdx, engineNo, model, workOrder);
                WeighingPage?.AppendLog($"[{opName}] 读取工件：{engineNo}，机型={model}");

                // Missing model parameters answer the PLC with 3 on code 112 and return before
                // code 66 is set true.
                if (!B_DB_Opera.QueryWorkpieceByModel(model,
                        out decimal addOilQty, out decimal extractOilQty,
                        out decimal density, out decimal upperLimit, out decimal lowerLimit))
                {
                    WritePLC_IF(112, opName, 3);
                    B_DB_Opera.SaveLog_Response($"【{opName}】工件管理中未找到机型[{model}]的参数，发动机={engineNo}", requestID);
                    WeighingPage?.AppendLog($"[{opName}] 机型[{model}]未找到配置参数");
                    return;
                }

                WeighingPage?.UpdateOilInfo(stationIdx, addOilQty, extractOilQty, density, 0m, 0m);

                // The station record below is inserted before the after-oil check, so it exists
                // even when that check then rejects the part.
                string type = GetWeighingType(opName);

                // 统一写入过站记录
                B_DB_Opera.InsertStationRecord(engineNo, model, workOrder, pallet,
                    opName, type, addOilQty, extractOilQty, density, Curr_UserName);

                // After-oil stations only verify that a before-oil weighing exists and insert no
                // weighing record. The save step later updates the record that
                // QueryWeighingBeforeOil finds.
                if (type == "放油后")
                {
                    // 放油后：需要查到放油前记录才可进站
                    if (!B_DB_Opera.QueryWeighingBeforeOil(engineNo,
                            out _, out decimal weightBefore, out _, out _, out _))
                    {
                        WritePLC_IF(112, opName, 3);
                        B_DB_Opera.SaveLog_Response($"【{opName}】未找到发动机[{engineNo}]的空中称重记录", requestID);
                        WeighingPage?.AppendLog($"[{opName}] 未找到[{engineNo}]放油前记录，进站失败");
                        return;
                    }
                    B_DB_Opera.SaveLog_Response(
                        $"【{opName}】空中放油后准备完成，发动机={engineNo}，机型={model}，放油前重量={weightBefore}kg", requestID);
                }
                else
                {
                    // 地面 / 空中放油前：直接插入称重记录
                    string dbType = type == "地面" ? "地面" : "空中";
                    // Ground and before-oil stations insert a weighing record with zero weights,
                    // which the save step finds again through QueryLatestRecord and completes.
                    // dbType collapses 放油前 to 空中.
                    B_DB_Opera.InsertWeighingRecord(opName, dbType, engineNo, model, workOrder, pallet,
                        0m, 0m, addOilQty, extractOilQty, density, upperLimit, lowerLimit, 0m, 0m, 0, 0m,
                        opName, Curr_UserName, 0);
                    B_DB_Opera.SaveLog_Response(
                        $"【{opName}】{type}准备完成，发动机={engineNo}，机型={model}，残油量范围={lowerLimit:F4}-{upperLimit:F4}L",
                        requestID);
                }

                // Reached only when every step above succeeded; the falling 0x2C request clears it
                // again.
                WritePLC_IF(66, opName, true);
            }
            catch (Exception ex)
            {
                // Any exception answers 1 on code 112, and code 66 is not set.
                WritePLC_IF(112, opName, 1);
                B_DB_Opera.SaveLog_Response($"【{opName}】请求工作处理失败：{ex.Message}", requestID);
            }
        }

        /// <summary>处理PLC请求保存信号（读取重量、计算、更新过站+称重表）</summary>
        private void Weighing_HandleRequestSave(string opName, string tagID)
        {
            B_DB_Opera.SaveLog_Request(opName, Log_Type.ZK_MesHandler, "MIS_Function", Log_FromAndTo.ZK, Log_FromAndTo.ZK,
                $"触发信号【19-请求保存】", out long requestID, "");
            try
            {
                // Weight and rate are read from codes 100140 and 100180. A value Convert.ToDecimal
                // cannot handle throws into the error path below.
                decimal weight = Convert.ToDecimal(PlcLinkForm.ReadPLC(100140, opName));
                decimal rateValue = Convert.ToDecimal(PlcLinkForm.ReadPLC(100180, opName));
                var engineNo = DC_A95.PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(10, opName));

                long weighingRecordId = 0;
                // The station record is completed before the type-specific update, so it is marked
                // even if a later step throws.
                B_DB_Opera.UpdateStationComplete(engineNo, opName, weight);

                string type = GetWeighingType(opName);
                // result starts at 1 and is overwritten by UpdateWeighingComplete on each path
                // that finds a record. Only the missing-before-oil path sets 2 itself.
                int result = 1;
                string reason = "";

                if (type == "地面")
                {
                    B_DB_Opera.QueryLatestRecord(opName, engineNo,
                        out long groundId, out _, out decimal initOilGround, out decimal deductGround, out decimal densityGround);
                    weighingRecordId = groundId;

                    // Oil drained is net weight over density, and the remainder is initial oil
                    // minus the deduction minus that amount. Example: weight 8.5 and density 0.85
                    // give 10; with initial 12 and deduction 1 the remainder is 1. A density of
                    // zero or less yields 0 instead of dividing by zero.
                    decimal oilValue = densityGround > 0 ? weight / densityGround : 0m;
                    decimal remainValue = initOilGround - deductGround - oilValue;
                    B_DB_Opera.UpdateWeighingComplete(groundId, "地面", opName, weight, oilValue, remainValue, rateValue,
                        out result, out reason);

                    B_DB_Opera.SaveLog_Response(
                        $"【{opName}】地面保存完成：发动机={engineNo}，重量={weight}kg，放油量={oilValue:F4}L，残油量={remainValue:F4}L，合格标志={result}，{reason}",
                        requestID);
                    WeighingPage?.UpdateOilResult(WeighingPage?.GetStationIndex(opName) ?? 1, oilValue, remainValue);
                    WeighingPage?.AppendLog($"[{opName}] 保存完成：{engineNo}，重量={weight:F2}kg，放油量={oilValue:F4}L");
                }
                else if (type == "放油前")
                {
                    // The before-oil step only records the weight; oil and remainder are written
                    // as 0.
                    B_DB_Opera.QueryLatestRecord(opName, engineNo,
                        out long beforeId, out _, out _, out _, out _);
                    weighingRecordId = beforeId;

                    B_DB_Opera.UpdateWeighingComplete(beforeId, "空中放油前", opName, weight, 0m, 0m, rateValue,
                        out result, out reason);

                    B_DB_Opera.SaveLog_Response(
                        $"【{opName}】空中放油前保存完成：发动机={engineNo}，进站重量={weight}kg，合格标志={result}，{reason}",
                        requestID);
                    WeighingPage?.AppendLog($"[{opName}] 放油前保存：{engineNo}，重量={weight:F2}kg");
                }
                else // 放油后
                {
                    if (B_DB_Opera.QueryWeighingBeforeOil(engineNo,
                            out long afterId, out decimal weightBefore, out decimal initOilAfter,
                            out decimal deductAfter, out decimal densityAfter))
                    {
                        weighingRecordId = afterId;

                        // Drained oil is the weight lost between the two weighings, divided by
                        // density. Example: 500 kg before and 491.5 kg now at density 0.85 give 10
                        // L.
                        decimal oilValue = densityAfter > 0 ? (weightBefore - weight) / densityAfter : 0m;
                        decimal remainValue = initOilAfter - deductAfter - oilValue;

                        B_DB_Opera.UpdateWeighingComplete(afterId, "空中放油后", opName, weight, oilValue, remainValue, rateValue,
                            out result, out reason);

                        B_DB_Opera.SaveLog_Response(
                            $"【{opName}】空中放油后保存完成：发动机={engineNo}，放油前={weightBefore}kg，放油后={weight}kg，放油量={oilValue:F4}L，残油量={remainValue:F4}L，合格标志={result}，{reason}",
                            requestID);
                        WeighingPage?.UpdateOilResult(WeighingPage?.GetStationIndex(opName) ?? 1, oilValue, remainValue);
                        WeighingPage?.AppendLog($"[{opName}] 放油后保存：{engineNo}，放油量={oilValue:F4}L，残油量={remainValue:F4}L");
                    }
                    else
                    {
                        // 无放油前记录 → 仍插入当前记录，合格标志=2
                        weighingRecordId = B_DB_Opera.InsertWeighingRecord(opName, "空中放油后",
                            engineNo, "", "", "",
                            0m, weight, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 2, rateValue,
                            opName, Curr_UserName, 1);
                        // The record inserted above carries the measured weight and flag 2. Its id
                        // is kept so the curve segment links to it.
                        result = 2;
                        reason = "未找到放油前记录";
                        B_DB_Opera.SaveLog_Response(
                            $"【{opName}】放油后保存（无放油前记录）：发动机={engineNo}，放油后重量={weight}kg",
                            requestID);
                        WeighingPage?.AppendLog($"[{opName}] ⚠️ 放油后保存：{engineNo}（无放油前记录，已新建）");
                    }
                }

                // 保存完成，结束收集器
                CurveCollector_EndSegment(opName, weighingRecordId);
                // Logged only for result 2 with a reason; other results go to the PLC without a
                // log line.
                if (result == 2 && !string.IsNullOrWhiteSpace(reason))
                    WeighingPage?.AppendLog($"[{opName}] 判定不合格：{reason}");
                // The result is written to code 21 before code 20 is set true, so the result is
                // already in place when the completion flag rises.
                WritePLC_IF(21, opName, result);
                WritePLC_IF(20, opName, true);
            }
            catch (Exception ex)
            {
                // On failure the curve segment is still closed, linked to record id 0, and 2 is
                // written to code 112. Codes 20 and 21 are not touched.
                CurveCollector_EndSegment(opName, 0);
                WritePLC_IF(112, opName, 2);
                B_DB_Opera.SaveLog_Response($"【{opName}】保存处理失败：{ex.Message}", requestID);
                WeighingPage?.AppendLog($"[{opName}] ❌ 保存异常：{ex.Message}");
            }
        }
        #endregion

        #region 条码枪处理
        /// <summary>处理条码枪扫描到的码值（IsUseBarcode=1时由 BarcodeManager 回调）</summary>
        public void Barcode_HandleScan(string opName, string barcode)
        {
            // Logged before writing, so a failed write is recorded against this requestID.
            B_DB_Opera.SaveLog_Request(opName, Log_Type.ZK_MesHandler, "MIS_Function",
                Log_FromAndTo.ZK, Log_FromAndTo.ZK, $"扫码枪触发【{opName}】码值={barcode}", out long requestID, "");
            try
            {
                // Writes the code to 102500, then holds 100016 true for about one second. The
                // reset runs as a task continuation on the thread pool after this method has
                // returned, and its own errors are swallowed.
                WritePLC_IF(102500, opName, barcode);
                WritePLC_IF(100016, opName, true);
                B_DB_Opera.SaveLog_Response($"【{opName}】扫码完成：码值={barcode}", requestID);
                WeighingPage?.AppendLog($"[{opName}]  触发扫码 码值：{barcode}");
                System.Threading.Tasks.Task.Delay(1000).ContinueWith(_ =>
                {
                    try { WritePLC_IF(100016, opName, false); } catch { }
                });
            }
            catch (Exception ex)
            {
                B_DB_Opera.SaveLog_Response($"【{opName}】扫码处理失败：{ex.Message}", requestID);
                WeighingPage?.AppendLog($"[{opName}] ❌ 扫码处理异常：{ex.Message}");
            }
        }

        #endregion

        #region 实时重量曲线采集
        /// <summary>收到工件到位信号时启动该工位的 200ms 实时重量采集线程</summary>
        private void CurveCollector_Start(string opName)
        {
            try
            {
                // 如既有一段尚未结束（异常工况），先把它结束以免遗漏
                if (_curveCollectors.TryGetValue(opName, out CurveCollectorState prev) && !prev.IsSegmentEnded)
                {
                    // A repeated arrival while the worker still runs is ignored, keeping one
                    // worker per station. An unfinished but stopped segment is closed with record
                    // id 0 before a new one starts.
                    if (prev.IsRunning) return; // 已在采集中，忽略重复到位信号
                    CurveCollector_EndSegment(opName, 0);
                }

                // 从PLC读取工件参数生成曲线段（与 Weighing_HandleRequestWork 同步取值）
                string engineNo = PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(10, opName));
                string model = PLC_R.GetString_CleanGarbled(PlcLinkForm.ReadPLC(11, opName));

                // A non-positive id means no segment row was created. Nothing is registered, so a
                // later stop or save finds no collector and returns.
                long segmentId = B_DB_Opera.Curve_StartSegment(opName,
                    engineNo, model);

                if (segmentId <= 0)
                {
                    WeighingPage?.AppendLog($"[{opName}] 曲线段创建失败，未启动采集");
                    return;
                }

                var state = new CurveCollectorState
                {
                    OpName = opName,
                    SegmentId = segmentId,
                    IsRunning = true,
                };
                // The thread captures this state object, not the station name, so replacing the
                // dictionary entry does not redirect an older worker.
                state.WorkerThread = new System.Threading.Thread(() => CurveCollector_Work(state))
                {
                    IsBackground = true,
                    Name = "CurveCollector_" + opName
                };
                // Registered before Start, so a stop that arrives immediately already finds the
                // state.
                _curveCollectors[opName] = state;
                state.WorkerThread.Start();
                WeighingPage?.AppendLog($"[{opName}] 实时重量曲线采集启动，段ID={segmentId}");
            }
            catch (Exception ex)
            {
                WeighingPage?.AppendLog($"[{opName}] 曲线采集启动异常：" + ex.Message);
            }
        }

        /// <summary>采集线程：每200ms读PLC重量 → 入缓冲 → 每10点批量落库</summary>
        private void CurveCollector_Work(CurveCollectorState state)
        {
            // Samples about every 200 ms plus read time and writes each batch of 10 points,
            // roughly every two seconds. Example: SeqNo 1 to 10 are written together, and 11
            // starts the next batch. A failed read or write is logged and the loop continues.
            while (state.IsRunning)
            {
                try
                {
                    decimal weight = Convert.ToDecimal(PlcLinkForm.ReadPLC(100220, state.OpName));
                    List<CurveSamplePoint> toFlush = null;
                    lock (state.BufferLock)
                    {
                        state.Buffer.Add(new CurveSamplePoint
                        {
                            SeqNo = ++state.SeqNo,
                            SampleTime = DateTime.Now,
                            Weight = weight
                        });
                        if (state.Buffer.Count >= 10)
                        {
                            // The copy is taken under the lock and written outside it, so
                            // StopSampling's flush is not blocked while the database call runs.
                            toFlush = new List<CurveSamplePoint>(state.Buffer);
                            state.Buffer.Clear();
                        }
                    }
                    if (toFlush != null)
                    {
                        B_DB_Opera.Curve_WritePoints(state.SegmentId, toFlush);
                    }
                }
                catch (Exception ex)
                {
                    WeighingPage?.AppendLog($"[{state.OpName}] 曲线采样异常：" + ex.Message);
                }
                // The sleep also follows an exception, so a failing PLC read is retried and logged
                // every 200 ms.
                System.Threading.Thread.Sleep(200);
            }
            // 退出前把缓冲尾巴统一落库，避免丢点
            CurveCollector_Flush(state);
        }

        /// <summary>请求保存信号到达：停止采样，但不结束段；由保存流程统一结束段</summary>
        private void CurveCollector_StopSampling(string opName, bool waitingSave = false)
        {
            // A station with no collector returns without effect. IsWaitingSave is only ever set
            // here, never cleared; calls without waitingSave leave it as it was.
            if (!_curveCollectors.TryGetValue(opName, out CurveCollectorState state)) return;
            if (waitingSave) state.IsWaitingSave = true;
            state.IsRunning = false;
            // Waits up to two seconds for the worker to leave its loop. If it is still busy after
            // that, the flush below and the worker's own final flush draw from the same locked
            // buffer.
            if (state.WorkerThread != null && state.WorkerThread.IsAlive)
                state.WorkerThread.Join(2000);
            CurveCollector_Flush(state);
        }

        /// <summary>工件到位信号复位：若正在等保存则由保存流程结束段，否则直接结束段</summary>
        private void CurveCollector_Stop(string opName)
        {
            // Closes the segment now unless a save request is pending, in which case
            // Weighing_HandleRequestSave closes it with the weighing record id. A station with no
            // collector is left alone.
            if (!(_curveCollectors.TryGetValue(opName, out CurveCollectorState state) && state.IsWaitingSave))
                CurveCollector_EndSegment(opName, 0);
        }

        /// <summary>结束曲线段（写 EndTime / DurationSec / 称重记录ID）</summary>
        private void CurveCollector_EndSegment(string opName, long weighingRecordId)
        {
            // Stops sampling first, so buffered points are written before the segment's end is
            // recorded.
            if (!_curveCollectors.TryGetValue(opName, out CurveCollectorState state)) return;
            CurveCollector_StopSampling(opName);
            if (!state.IsSegmentEnded)
            {
                B_DB_Opera.Curve_EndSegment(state.SegmentId, weighingRecordId);
                state.IsSegmentEnded = true;
                WeighingPage?.AppendLog($"[{opName}] 实时重量曲线采集结束，段ID={state.SegmentId}");
            }
            // Only this state is removed: a new arrival may already have put its own collector here.
            ((ICollection<KeyValuePair<string, CurveCollectorState>>)_curveCollectors).Remove(
                new KeyValuePair<string, CurveCollectorState>(opName, state));
        }

        /// <summary>
        /// Drains whatever is buffered, which can be fewer than 10 points. An empty buffer makes no
        /// database call.
        /// </summary>
        private void CurveCollector_Flush(CurveCollectorState state)
        {
            List<CurveSamplePoint> toFlush = null;
            lock (state.BufferLock)
            {
                if (state.Buffer.Count > 0)
                {
                    toFlush = new List<CurveSamplePoint>(state.Buffer);
                    state.Buffer.Clear();
                }
            }
            if (toFlush != null)
            {
                B_DB_Opera.Curve_WritePoints(state.SegmentId, toFlush);
            }
        }
        #endregion

        #region 窗体设计器代码
        /// <summary>
        /// Disposes the timers held in components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code. The form adds pnl_Content first and pnl_TopBar last, and
        /// WinForms docks the last-added control first. So the top bar and alarm bar span the full
        /// width, the sidebar fills the left between them, and the content takes the rest. In the
        /// sidebar, the close item docks lowest, the fullscreen item sits above it, and the scroll
        /// panel fills the rest. Each nav item's Tag text is what Nav_Click and LoadContentByNav
        /// match on, and both panel and label clicks are wired. The fullscreen item has no Tag and
        /// goes to the toggle handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_OnLine_Show = new System.Windows.Forms.Timer(this.components);
            this.timer_Clock = new System.Windows.Forms.Timer(this.components);
            this.pnl_TopBar = new Panel();
            this.pnl_TopBarRight = new Panel();
            this.lbl_SystemTitle = new Label();
            this.lbl_DateTime = new Label();
            this.lbl_UserName = new Label();
            this.pnl_SqlIndicator = new Panel();
            this.lbl_SqlStatus = new Label();
            this.pnl_Sidebar = new Panel();
            this.pnl_SidebarScroll = new Panel();
            this.pnl_NavWeighing = new Panel();
            this.lbl_NavWeighing = new Label();
            this.pnl_NavUserMgmt = new Panel();
            this.lbl_NavUserMgmt = new Label();
            this.pnl_NavWorkpiece = new Panel();
            this.lbl_NavWorkpiece = new Label();
            this.pnl_NavTool = new Panel();
            this.lbl_NavTool = new Label();
            this.pnl_NavReport = new Panel();
            this.lbl_NavReport = new Label();
            this.pnl_NavStation = new Panel();
            this.lbl_NavStation = new Label();
            this.pnl_NavStatistics = new Panel();
            this.lbl_NavStatistics = new Label();
            this.pnl_NavSettings = new Panel();
            this.lbl_NavSettings = new Label();
            this.pnl_NavLog = new Panel();
            this.lbl_NavLog = new Label();
            this.pnl_NavPLC = new Panel();
            this.lbl_NavPLC = new Label();
            this.pnl_NavFullscreen = new Panel();
            this.lbl_NavFullscreen = new Label();
            this.pnl_NavClose = new Panel();
            this.lbl_NavClose = new Label();
            this.pnl_NavActiveIndicator = new Panel();
            this.panel_Alarm = new Panel();
            this.label_Alarm = new Label();
            this.lbl_AlarmIcon = new Label();
            this.pnl_Content = new Panel();
            this.pnl_TopBar.SuspendLayout();
            this.pnl_TopBarRight.SuspendLayout();
            this.pnl_Sidebar.SuspendLayout();
            this.pnl_SidebarScroll.SuspendLayout();
            this.panel_Alarm.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_OnLine_Show
            // 
            this.timer_OnLine_Show.Interval = 1000;
            this.timer_OnLine_Show.Tick += new EventHandler(this.timer_OnLine_Show_Tick);
            // 
            // timer_Clock
            // 
            this.timer_Clock.Interval = 1000;
            this.timer_Clock.Tick += new EventHandler(this.timer_Clock_Tick);
            // 
            // pnl_TopBar
            // 
            this.pnl_TopBar.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_TopBar.Dock = DockStyle.Top;
            this.pnl_TopBar.Height = 48;
            this.pnl_TopBar.Name = "pnl_TopBar";
            this.pnl_TopBar.Controls.Add(this.lbl_SystemTitle);
            this.pnl_TopBar.Controls.Add(this.pnl_TopBarRight);
            // 
            // lbl_SystemTitle
            // 
            this.lbl_SystemTitle.AutoSize = false;
            this.lbl_SystemTitle.Font = new Font("微软雅黑", 14F, FontStyle.Bold);
            this.lbl_SystemTitle.ForeColor = Color.White;
            this.lbl_SystemTitle.Location = new Point(92, 0);
            this.lbl_SystemTitle.Size = new Size(400, 48);
            this.lbl_SystemTitle.Name = "lbl_SystemTitle";
            this.lbl_SystemTitle.Text = "⚖  称重数据采集分析管理系统";
            this.lbl_SystemTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnl_TopBarRight
            // 
            this.pnl_TopBarRight.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_TopBarRight.Dock = DockStyle.Right;
            this.pnl_TopBarRight.Width = 420;
            this.pnl_TopBarRight.Name = "pnl_TopBarRight";
            this.pnl_TopBarRight.Controls.Add(this.pnl_SqlIndicator);
            this.pnl_TopBarRight.Controls.Add(this.lbl_SqlStatus);
            this.pnl_TopBarRight.Controls.Add(this.lbl_UserName);
            this.pnl_TopBarRight.Controls.Add(this.lbl_DateTime);
            // 
            // pnl_SqlIndicator
            // 
            this.pnl_SqlIndicator.BackColor = Color.FromArgb(209, 213, 219);
            this.pnl_SqlIndicator.Location = new Point(10, 17);
            this.pnl_SqlIndicator.Size = new Size(14, 14);
            this.pnl_SqlIndicator.Name = "pnl_SqlIndicator";
            // 
            // lbl_SqlStatus
            // 
            this.lbl_SqlStatus.Font = new Font("微软雅黑", 9F);
            this.lbl_SqlStatus.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_SqlStatus.Location = new Point(28, 0);
            this.lbl_SqlStatus.Size = new Size(55, 48);
            this.lbl_SqlStatus.Name = "lbl_SqlStatus";
            this.lbl_SqlStatus.Text = "数据库";
            this.lbl_SqlStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Font = new Font("微软雅黑", 10F);
            this.lbl_UserName.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_UserName.Location = new Point(90, 0);
            this.lbl_UserName.Size = new Size(160, 48);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Text = "操作员：";
            this.lbl_UserName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_DateTime
            // 
            this.lbl_DateTime.Font = new Font("微软雅黑", 10F);
            this.lbl_DateTime.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_DateTime.Location = new Point(250, 0);
            this.lbl_DateTime.Size = new Size(165, 48);
            this.lbl_DateTime.Name = "lbl_DateTime";
            this.lbl_DateTime.Text = "2026-04-07 20:00:00";
            this.lbl_DateTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pnl_Sidebar
            // 
            this.pnl_Sidebar.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_Sidebar.Dock = DockStyle.Left;
            this.pnl_Sidebar.Width = 80;
            this.pnl_Sidebar.Name = "pnl_Sidebar";
            this.pnl_NavFullscreen.Dock = DockStyle.Bottom;
            this.pnl_NavFullscreen.Size = new Size(80, 44);
            this.pnl_NavClose.Dock = DockStyle.Bottom;
            this.pnl_NavClose.Size = new Size(80, 44);
            this.pnl_Sidebar.Controls.Add(this.pnl_SidebarScroll);
            this.pnl_Sidebar.Controls.Add(this.pnl_NavFullscreen);
            this.pnl_Sidebar.Controls.Add(this.pnl_NavClose);
            // 
            // pnl_SidebarScroll
            // 
            this.pnl_SidebarScroll.AutoScroll = true;
            this.pnl_SidebarScroll.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_SidebarScroll.Dock = DockStyle.Fill;
            this.pnl_SidebarScroll.Name = "pnl_SidebarScroll";
            // 
            // pnl_NavWeighing
            // 
            this.pnl_NavWeighing.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavWeighing.Cursor = Cursors.Hand;
            this.pnl_NavWeighing.Location = new Point(1, 8);
            this.pnl_NavWeighing.Size = new Size(78, 64);
            this.pnl_NavWeighing.Name = "pnl_NavWeighing";
            this.pnl_NavWeighing.Tag = "⚖\n称重作业";
            this.lbl_NavWeighing.AutoSize = false;
            this.lbl_NavWeighing.Dock = DockStyle.Fill;
            this.lbl_NavWeighing.Font = new Font("微软雅黑", 9F);
            this.lbl_NavWeighing.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavWeighing.Text = "⚖\n称重作业";
            this.lbl_NavWeighing.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavWeighing.Cursor = Cursors.Hand;
            this.pnl_NavWeighing.Controls.Add(this.lbl_NavWeighing);
            // 
            // pnl_NavUserMgmt
            // 
            this.pnl_NavUserMgmt.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavUserMgmt.Cursor = Cursors.Hand;
            this.pnl_NavUserMgmt.Location = new Point(1, 74);
            this.pnl_NavUserMgmt.Size = new Size(78, 64);
            this.pnl_NavUserMgmt.Name = "pnl_NavUserMgmt";
            this.pnl_NavUserMgmt.Tag = "👤\n用户管理";
            this.lbl_NavUserMgmt.AutoSize = false;
            this.lbl_NavUserMgmt.Dock = DockStyle.Fill;
            this.lbl_NavUserMgmt.Font = new Font("微软雅黑", 9F);
            this.lbl_NavUserMgmt.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavUserMgmt.Text = "👤\n用户管理";
            this.lbl_NavUserMgmt.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavUserMgmt.Cursor = Cursors.Hand;
            this.pnl_NavUserMgmt.Controls.Add(this.lbl_NavUserMgmt);
            // 
            // pnl_NavWorkpiece
            // 
            this.pnl_NavWorkpiece.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavWorkpiece.Cursor = Cursors.Hand;
            this.pnl_NavWorkpiece.Location = new Point(1, 140);
            this.pnl_NavWorkpiece.Size = new Size(78, 64);
            this.pnl_NavWorkpiece.Name = "pnl_NavWorkpiece";
            this.pnl_NavWorkpiece.Tag = "⚙\n工件管理";
            this.lbl_NavWorkpiece.AutoSize = false;
            this.lbl_NavWorkpiece.Dock = DockStyle.Fill;
            this.lbl_NavWorkpiece.Font = new Font("微软雅黑", 9F);
            this.lbl_NavWorkpiece.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavWorkpiece.Text = "⚙\n工件管理";
            this.lbl_NavWorkpiece.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavWorkpiece.Cursor = Cursors.Hand;
            this.pnl_NavWorkpiece.Controls.Add(this.lbl_NavWorkpiece);
            // 
            // pnl_NavTool
            // 
            this.pnl_NavTool.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavTool.Cursor = Cursors.Hand;
            this.pnl_NavTool.Location = new Point(1, 206);
            this.pnl_NavTool.Size = new Size(78, 64);
            this.pnl_NavTool.Name = "pnl_NavTool";
            this.pnl_NavTool.Tag = "🔧\n工具管理";
            this.lbl_NavTool.AutoSize = false;
            this.lbl_NavTool.Dock = DockStyle.Fill;
            this.lbl_NavTool.Font = new Font("微软雅黑", 9F);
            this.lbl_NavTool.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavTool.Text = "🔧\n工具管理";
            this.lbl_NavTool.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavTool.Cursor = Cursors.Hand;
            this.pnl_NavTool.Controls.Add(this.lbl_NavTool);
            // 
            // pnl_NavReport
            // 
            this.pnl_NavReport.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavReport.Cursor = Cursors.Hand;
            this.pnl_NavReport.Location = new Point(1, 272);
            this.pnl_NavReport.Size = new Size(78, 64);
            this.pnl_NavReport.Name = "pnl_NavReport";
            this.pnl_NavReport.Tag = "📋\n报告查询";
            this.lbl_NavReport.AutoSize = false;
            this.lbl_NavReport.Dock = DockStyle.Fill;
            this.lbl_NavReport.Font = new Font("微软雅黑", 9F);
            this.lbl_NavReport.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavReport.Text = "📋\n报告查询";
            this.lbl_NavReport.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavReport.Cursor = Cursors.Hand;
            this.pnl_NavReport.Controls.Add(this.lbl_NavReport);
            // 
            // pnl_NavStation
            // 
            this.pnl_NavStation.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavStation.Cursor = Cursors.Hand;
            this.pnl_NavStation.Location = new Point(1, 338);
            this.pnl_NavStation.Size = new Size(78, 64);
            this.pnl_NavStation.Name = "pnl_NavStation";
            this.pnl_NavStation.Tag = "📦\n过站记录";
            this.lbl_NavStation.AutoSize = false;
            this.lbl_NavStation.Dock = DockStyle.Fill;
            this.lbl_NavStation.Font = new Font("微软雅黑", 9F);
            this.lbl_NavStation.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavStation.Text = "📦\n过站记录";
            this.lbl_NavStation.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavStation.Cursor = Cursors.Hand;
            this.pnl_NavStation.Controls.Add(this.lbl_NavStation);
            // 
            // pnl_NavStatistics
            // 
            this.pnl_NavStatistics.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavStatistics.Cursor = Cursors.Hand;
            this.pnl_NavStatistics.Location = new Point(1, 404);
            this.pnl_NavStatistics.Size = new Size(78, 64);
            this.pnl_NavStatistics.Name = "pnl_NavStatistics";
            this.pnl_NavStatistics.Tag = "📊\n统计分析";
            this.lbl_NavStatistics.AutoSize = false;
            this.lbl_NavStatistics.Dock = DockStyle.Fill;
            this.lbl_NavStatistics.Font = new Font("微软雅黑", 9F);
            this.lbl_NavStatistics.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavStatistics.Text = "📊\n统计分析";
            this.lbl_NavStatistics.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavStatistics.Cursor = Cursors.Hand;
            this.pnl_NavStatistics.Controls.Add(this.lbl_NavStatistics);
            // 
            // pnl_NavSettings
            // 
            this.pnl_NavSettings.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavSettings.Cursor = Cursors.Hand;
            this.pnl_NavSettings.Location = new Point(1, 470);
            this.pnl_NavSettings.Size = new Size(78, 64);
            this.pnl_NavSettings.Name = "pnl_NavSettings";
            this.pnl_NavSettings.Tag = "⚙\n系统设置";
            this.lbl_NavSettings.AutoSize = false;
            this.lbl_NavSettings.Dock = DockStyle.Fill;
            this.lbl_NavSettings.Font = new Font("微软雅黑", 9F);
            this.lbl_NavSettings.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavSettings.Text = "⚙\n系统设置";
            this.lbl_NavSettings.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavSettings.Cursor = Cursors.Hand;
            this.pnl_NavSettings.Controls.Add(this.lbl_NavSettings);
            // 
            // pnl_NavLog
            // 
            this.pnl_NavLog.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavLog.Cursor = Cursors.Hand;
            this.pnl_NavLog.Location = new Point(1, 536);
            this.pnl_NavLog.Size = new Size(78, 64);
            this.pnl_NavLog.Name = "pnl_NavLog";
            this.pnl_NavLog.Tag = "📝\n日志查询";
            this.lbl_NavLog.AutoSize = false;
            this.lbl_NavLog.Dock = DockStyle.Fill;
            this.lbl_NavLog.Font = new Font("微软雅黑", 9F);
            this.lbl_NavLog.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavLog.Text = "📝\n日志查询";
            this.lbl_NavLog.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavLog.Cursor = Cursors.Hand;
            this.pnl_NavLog.Controls.Add(this.lbl_NavLog);
            // 
            // pnl_NavPLC
            // 
            this.pnl_NavPLC.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavPLC.Cursor = Cursors.Hand;
            this.pnl_NavPLC.Location = new Point(1, 602);
            this.pnl_NavPLC.Size = new Size(78, 64);
            this.pnl_NavPLC.Name = "pnl_NavPLC";
            this.pnl_NavPLC.Tag = "📡\nPLC监控";
            this.lbl_NavPLC.AutoSize = false;
            this.lbl_NavPLC.Dock = DockStyle.Fill;
            this.lbl_NavPLC.Font = new Font("微软雅黑", 9F);
            this.lbl_NavPLC.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavPLC.Text = "📡\nPLC监控";
            this.lbl_NavPLC.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavPLC.Cursor = Cursors.Hand;
            this.pnl_NavPLC.Controls.Add(this.lbl_NavPLC);
            // 
            // pnl_NavFullscreen
            // 
            this.pnl_NavFullscreen.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavFullscreen.Cursor = Cursors.Hand;
            this.pnl_NavFullscreen.Name = "pnl_NavFullscreen";
            this.lbl_NavFullscreen.AutoSize = false;
            this.lbl_NavFullscreen.Dock = DockStyle.Fill;
            this.lbl_NavFullscreen.Font = new Font("微软雅黑", 9F);
            this.lbl_NavFullscreen.ForeColor = Color.FromArgb(148, 163, 184);
            this.lbl_NavFullscreen.Text = "▣\n全屏";
            this.lbl_NavFullscreen.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavFullscreen.Cursor = Cursors.Hand;
            this.pnl_NavFullscreen.Controls.Add(this.lbl_NavFullscreen);
            // 
            // pnl_NavClose
            // 
            this.pnl_NavClose.BackColor = Color.FromArgb(30, 58, 95);
            this.pnl_NavClose.Cursor = Cursors.Hand;
            this.pnl_NavClose.Name = "pnl_NavClose";
            this.pnl_NavClose.Tag = "✕\n退出";
            this.lbl_NavClose.AutoSize = false;
            this.lbl_NavClose.Dock = DockStyle.Fill;
            this.lbl_NavClose.Font = new Font("微软雅黑", 9F);
            this.lbl_NavClose.ForeColor = Color.FromArgb(239, 68, 68);
            this.lbl_NavClose.Text = "✕\n退出";
            this.lbl_NavClose.TextAlign = ContentAlignment.MiddleCenter;
            this.lbl_NavClose.Cursor = Cursors.Hand;
            this.pnl_NavClose.Controls.Add(this.lbl_NavClose);
            // 
            // pnl_NavActiveIndicator
            // 
            this.pnl_NavActiveIndicator.BackColor = Color.FromArgb(74, 144, 217);
            this.pnl_NavActiveIndicator.Location = new Point(0, 8);
            this.pnl_NavActiveIndicator.Size = new Size(4, 64);
            this.pnl_NavActiveIndicator.Name = "pnl_NavActiveIndicator";
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavActiveIndicator);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavPLC);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavLog);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavSettings);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavStatistics);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavStation);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavReport);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavTool);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavWorkpiece);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavUserMgmt);
            this.pnl_SidebarScroll.Controls.Add(this.pnl_NavWeighing);
            // 
            // 导航点击事件
            // 
            this.pnl_NavWeighing.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavWeighing.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavUserMgmt.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavUserMgmt.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavWorkpiece.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavWorkpiece.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavTool.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavTool.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavReport.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavReport.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavStation.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavStation.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavStatistics.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavStatistics.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavSettings.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavSettings.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavLog.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavLog.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavPLC.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavPLC.Click += new EventHandler(this.Nav_Click);
            this.pnl_NavFullscreen.Click += new EventHandler(this.btn_ToggleFullscreen_Click);
            this.lbl_NavFullscreen.Click += new EventHandler(this.btn_ToggleFullscreen_Click);
            this.pnl_NavClose.Click += new EventHandler(this.Nav_Click);
            this.lbl_NavClose.Click += new EventHandler(this.Nav_Click);
            // 
            // panel_Alarm
            // 
            this.panel_Alarm.BackColor = Color.FromArgb(30, 58, 95);
            this.panel_Alarm.Dock = DockStyle.Bottom;
            this.panel_Alarm.Height = 32;
            this.panel_Alarm.Name = "panel_Alarm";
            this.panel_Alarm.Controls.Add(this.label_Alarm);
            this.panel_Alarm.Controls.Add(this.lbl_AlarmIcon);
            // 
            // lbl_AlarmIcon
            // 
            this.lbl_AlarmIcon.Font = new Font("微软雅黑", 10F);
            this.lbl_AlarmIcon.ForeColor = Color.White;
            this.lbl_AlarmIcon.Location = new Point(4, 0);
            this.lbl_AlarmIcon.Size = new Size(80, 32);
            this.lbl_AlarmIcon.Name = "lbl_AlarmIcon";
            this.lbl_AlarmIcon.Text = "🔔 报警";
            this.lbl_AlarmIcon.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_Alarm
            // 
            this.label_Alarm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label_Alarm.Font = new Font("微软雅黑", 10F);
            this.label_Alarm.ForeColor = Color.White;
            this.label_Alarm.Location = new Point(88, 0);
            this.label_Alarm.Size = new Size(1800, 32);
            this.label_Alarm.Name = "label_Alarm";
            this.label_Alarm.Text = "";
            this.label_Alarm.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnl_Content
            // 
            this.pnl_Content.BackColor = Color.FromArgb(245, 247, 250);
            this.pnl_Content.Dock = DockStyle.Fill;
            this.pnl_Content.Name = "pnl_Content";
            this.pnl_Content.Padding = new Padding(8);
            // 
            // MesWorkForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1920, 1080);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.WindowState = FormWindowState.Maximized;
            this.Name = "MesWorkForm";
            this.Text = "称重数据采集分析管理系统";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.Add(this.pnl_Content);
            this.Controls.Add(this.pnl_Sidebar);
            this.Controls.Add(this.panel_Alarm);
            this.Controls.Add(this.pnl_TopBar);
            this.Load += new EventHandler(this.MesWorkForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.MesWorkForm_FormClosing);
            this.pnl_TopBar.ResumeLayout(false);
            this.pnl_TopBarRight.ResumeLayout(false);
            this.pnl_Sidebar.ResumeLayout(false);
            this.pnl_SidebarScroll.ResumeLayout(false);
            this.panel_Alarm.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
