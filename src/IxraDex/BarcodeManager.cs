/*
 * Creates one scanner for each of OP10 and OP20 whose COM port setting is non-blank, keeps them in
 * Scanners by operation name, and forwards every code they report to the OnBarcodeScanned callback
 * and their log text to the info log and the weighing page. Init does nothing while barcode use is
 * switched off. Shutdown disposes and removes every scanner. ManualSend feeds a code into the same
 * callback path without any scanner.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace IxraDex
{
    /// <summary>扫码枪管理器：负责 OP10/OP20 扫码枪的初始化、连接、条码路由与回调</summary>
    public static class BarcodeManager
    {
        // ════════════════════════════ 状态与回调 ════════════════════════════

        /// <summary>每个工序对应的扫码枪实例（key 为工序名）</summary>
        public static Dictionary<string, BarcodeScanner> Scanners { get; } = new Dictionary<string, BarcodeScanner>(StringComparer.OrdinalIgnoreCase);

        /// <summary>是否启用扫码</summary>
        public static bool IsEnabled => MesWorkForm.IsUseBarcode == 1;

        /// <summary>条码扫描回调：参数(工序名, 条码)。由外部订阅后在工序逻辑中使用</summary>
        public static Action<string, string> OnBarcodeScanned;

        // ════════════════════════════ 初始化与停止 ════════════════════════════

        /// <summary>扫码系统初始化</summary>
        public static void Init()
        {
            if (!IsEnabled) return;

            // One baud rate is shared by both readers.
            int baudRate = MesWorkForm.BarcodeBaudRate;

            // 初始化 OP10 扫码枪（仅在端口配置时才创建）
            var op10Port = MesWorkForm.OP10BarCOM?.Trim();
            if (!string.IsNullOrEmpty(op10Port))
            {
                var scanner10 = new BarcodeScanner("OP10", baudRate);
                // Handlers attach before Connect so that Connect's own connected or failed message
                // reaches HandleLog; the scanner stays in Scanners even if Connect fails.
                scanner10.BarcodeReceived += HandleBarcodeReceived;
                scanner10.Log += HandleLog;
                // Scanners compares keys ignoring case, so "op10" also finds this entry.
                Scanners["OP10"] = scanner10;
                scanner10.Connect(op10Port);
            }

            // 初始化 OP20 扫码枪（仅在端口配置时才创建）
            var op20Port = MesWorkForm.OP20BarCOM?.Trim();
            if (!string.IsNullOrEmpty(op20Port))
            {
                var scanner20 = new BarcodeScanner("OP20", baudRate);
                scanner20.BarcodeReceived += HandleBarcodeReceived;
                scanner20.Log += HandleLog;
                Scanners["OP20"] = scanner20;
                scanner20.Connect(op20Port);
            }
        }

        // ════════════════════════════ 条码与日志路由 ════════════════════════════

        /// <summary>条码解析后的路由事件 → 调用 OnBarcodeScanned 回调</summary>
        private static void HandleBarcodeReceived(string opName, string barcode)
        {
            // Runs on the thread the scanner raised the code on, which for serial input is not the
            // UI thread.
            OnBarcodeScanned?.Invoke(opName, barcode);
        }

        private static void HandleLog(string message)
        {
            MesWorkForm.WriteLog_Info("BarcodeScanner", message, null);
            // The weighing page may not exist yet; the log entry is written either way.
            MesWorkForm.WeighingPage?.AppendLog(message);
        }

        // ════════════════════════════ 公开方法 ════════════════════════════

        /// <summary>指定工序手动模拟扫码（调试用）</summary>
        public static void ManualSend(string opName, string barcode)
        {
            // Goes straight to the callback, so it skips the scanner's duplicate filter and works
            // even when no scanner exists for opName.
            if (!string.IsNullOrWhiteSpace(barcode))
                HandleBarcodeReceived(opName, barcode.Trim());
        }

        /// <summary>关闭所有扫码枪连接</summary>
        public static void Shutdown()
        {
            foreach (var scanner in Scanners.Values)
            {
                // A failing Dispose is swallowed so the remaining scanners are still closed before
                // the dictionary is cleared.
                try { scanner.Dispose(); } catch { }
            }
            Scanners.Clear();
        }

        /// <summary>返回当前可用的 COM 端口列表</summary>
        public static string[] GetAvailablePorts()
        {
            // An empty array on error lets callers fill port lists without their own try.
            try { return SerialPort.GetPortNames(); }
            catch { return new string[0]; }
        }
    }
}
