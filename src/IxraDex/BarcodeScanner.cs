/*
 * Reads one barcode reader on a serial port, splits the incoming text into codes at CR or LF, and
 * raises BarcodeReceived for each code that passes a 500 ms duplicate filter. Bytes arrive on the
 * serial event thread into a shared buffer guarded by _bufferLock. A trailing fragment without a
 * line end is handed to a 60 ms pool timer, which submits it once input goes quiet. Connect opens
 * the port and starts a 3 s poll; that poll, like a read I/O error, schedules TryReopen on the
 * thread pool. _portLock keeps Disconnect and TryReopen from replacing the port at the same time,
 * and Dispose disconnects and releases both timers once.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace IxraDex
{
    public class BarcodeScanner : IDisposable
    {
        private SerialPort _serial;
        private readonly int _baudRate;
        /// <summary>
        /// Holds text received but not yet ended by CR or LF; it is only touched under _bufferLock,
        /// since the serial event thread and the flush timer both read and clear it.
        /// </summary>
        private readonly StringBuilder _buffer = new StringBuilder(256);
        private readonly object _bufferLock = new object();
        /// <summary>
        /// Disconnect and the reopen take this lock, so only one thread closes or replaces the port
        /// at a time.
        /// </summary>
        private readonly object _portLock = new object();
        /// <summary>
        /// A pool-thread timer: it is restarted from the serial event thread, which has no message
        /// loop for a Forms timer.
        /// </summary>
        private System.Timers.Timer _flushTimer;
        /// <summary>
        /// Quiet time after the last fragment before the buffer is submitted as a code that has no
        /// line end.
        /// </summary>
        private const int FlushIntervalMs = 60;
        /// <summary>
        /// Last accepted code and its time; a repeat of the same code within DebounceMs of this
        /// time is dropped.
        /// </summary>
        private string _lastDebounceCode = "";
        private DateTime _lastDebounceTime = DateTime.MinValue;
        private const int DebounceMs = 500;

        public string OpName { get; }
        public string ComPort { get; private set; }
        public bool IsConnected
        {
            get
            {
                try { return _serial != null && _serial.IsOpen; }
                catch { return false; }
            }
        }
        public string LastBarcode { get; private set; } = "";
        public DateTime? LastScanTime { get; private set; }

        // 自动重连
        private Timer _reconnectTimer;
        /// <summary>
        /// Set while a reconnect task started by the poll runs, so ticks during a slow reopen do
        /// not queue another; volatile because the task clears it from a pool thread.
        /// </summary>
        private volatile bool _reconnecting = false;
        private bool _disposed = false;

        /// <summary>条码解析后的事件回调：参数(工序名, 条码)</summary>
        public event Action<string, string> BarcodeReceived;
        /// <summary>日志输出事件</summary>
        public event Action<string> Log;

        public BarcodeScanner(string opName, int baudRate = 9600)
        {
            OpName = opName;
            _baudRate = baudRate;
        }

        public bool Connect(string comPort)
        {
            // Names under three characters, such as "CO", are rejected without touching the
            // current port.
            if (string.IsNullOrWhiteSpace(comPort) || comPort.Length < 3) return false;
            try
            {
                // Closes any earlier port and stops both timers first, so switching ports does not
                // leave the old port's handler attached.
                Disconnect();
                ComPort = comPort;
                _serial = new SerialPort
                {
                    PortName = comPort,
                    BaudRate = _baudRate,
                    Parity = Parity.None,
                    StopBits = StopBits.One,
                    ReadTimeout = 1000,
                    DtrEnable = true  // 部分扫码枪需要 DTR 才开始发送数据
                };
                _serial.DataReceived += Serial_DataReceived;
                // If Open throws, control jumps to the catch below before the reconnect poll is
                // started, and _serial keeps the unopened port.
                _serial.Open();

                // Timers are created once and reused across reconnects; the flush timer is only
                // started by incoming data.
                if (_flushTimer == null)
                {
                    _flushTimer = new System.Timers.Timer { Interval = FlushIntervalMs };
                    _flushTimer.Elapsed += FlushTimer_Tick;
                }

                // 启动定时重连轮询（3秒一次检测是否掉线）
                if (_reconnectTimer == null)
                {
                    _reconnectTimer = new Timer { Interval = 3000 };
                    _reconnectTimer.Tick += ReconnectTimer_Tick;
                }
                _reconnectTimer.Start();
                Log?.Invoke($"[{OpName}] 扫码枪已连接 ({comPort})");
                return true;
            }
            catch (Exception ex)
            {
                Log?.Invoke($"[{OpName}] 扫码枪连接失败 ({comPort})：{ex.Message}");
                return false;
            }
        }

        public void Disconnect()
        {
            lock (_portLock)
            {
                try
                {
                    // Timers stop before the port closes, so neither a flush nor a reconnect tick
                    // acts on a port being torn down; setting _serial to null also tells TryReopen
                    // not to reopen it.
                    _reconnectTimer?.Stop();
                    _flushTimer?.Stop();
                    if (_serial != null)
                    {
                        _serial.DataReceived -= Serial_DataReceived;
                        if (_serial.IsOpen) _serial.Close();
                        _serial.Dispose();
                        _serial = null;
                    }
                }
                catch { }
            }
        }

        public bool TestConnection(string comPort)
        {
            try
            {
                // Uses a separate SerialPort with default parity and stop bits and leaves _serial
                // alone; true only means the port could be opened and closed.
                using (var sp = new SerialPort(comPort, _baudRate))
                {
                    sp.Open();
                    sp.Close();
                    return true;
                }
            }
            catch { return false; }
        }

        private void Serial_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            bool failed = false;
            try
            {
                try
                {
                    // The port can be closed or replaced between events; finding nothing to read
                    // is a normal return, not a failure.
                    if (_serial == null || !_serial.IsOpen) return;
                    int count = _serial.BytesToRead;
                    if (count <= 0) return;
                    var buf = new byte[count];
                    _serial.Read(buf, 0, count);
                    string str = Encoding.UTF8.GetString(buf, 0, count);

                    lock (_bufferLock)
                    {
                        _buffer.Append(str);
                        string all = _buffer.ToString();
                        int lineStart = 0;
                        // Example: buffer "AB\r\nCD" submits "AB" at the \r, skips the empty span
                        // at \n, sets lineStart to 4 and keeps "CD" as the pending fragment.
                        for (int i = 0; i < all.Length; i++)
                        {
                            if (all[i] == '\r' || all[i] == '\n')
                            {
                                int lineLen = i - lineStart;
                                if (lineLen > 0)
                                {
                                    string line = all.Substring(lineStart, lineLen).Trim();
                                    if (!string.IsNullOrEmpty(line))
                                        SubmitBarcode(line);
                                }
                                lineStart = i + 1;
                            }
                        }
                        // Fully consumed text clears the buffer; otherwise only the tail after the
                        // last line end is kept, and with no line end at all the buffer is left as
                        // it is.
                        if (lineStart >= all.Length)
                            _buffer.Clear();
                        else if (lineStart > 0)
                        {
                            _buffer.Clear();
                            _buffer.Append(all.Substring(lineStart));
                        }
                        // Restarting the timer on every chunk means the fragment is flushed 60 ms
                        // after the last byte, not after the first.
                        if (_buffer.Length > 0)
                        {
                            try { _flushTimer?.Stop(); _flushTimer?.Start(); } catch { }
                        }
                    }
                }
                catch (Exception ex)
                {
                    failed = true;
                    // Only I/O and invalid-operation errors, which come from a closed or lost
                    // port, trigger a reopen; other errors are swallowed after marking the
                    // failure.
                    if (ex is System.IO.IOException || ex is InvalidOperationException)
                    {
                        Log?.Invoke($"[{OpName}] 扫码枪通信异常，尝试重连：{ex.Message}");
                        // 自动重连：串口已关闭/断开时，触发一次重开尝试（在线程池上，不在本端口的事件里关闭它）
                        System.Threading.Tasks.Task.Run(() => TryReopen());
                    }
                }
            }
            finally
            {
                // 处理失败时清空本端口未读取的剩余字节；成功时余下的是新到的字节，留给下一次事件
                if (failed) try { (sender as SerialPort)?.DiscardInBuffer(); } catch { }
            }
        }

        private void FlushTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first because the timer repeats; it runs again only when new data restarts
            // it. An empty buffer, as when a line end already completed the fragment, submits
            // nothing.
            _flushTimer.Stop();
            string data;
            lock (_bufferLock)
            {
                data = _buffer.ToString().Trim();
                _buffer.Clear();
            }
            if (!string.IsNullOrEmpty(data))
                SubmitBarcode(data);
        }

        /// <summary>处理条码：去除 \r\n\0 等控制字符后上报</summary>
        private void SubmitBarcode(string barcode)
        {
            barcode = barcode.Replace("\r", "").Replace("\n", "").Replace("\0", "").Trim();
            if (string.IsNullOrEmpty(barcode)) return;

            DateTime now = DateTime.Now;
            // Example: the same code at 0 ms and 300 ms is reported once; at 600 ms it is reported
            // again, because the time only moves on accepted codes. A different code is never
            // filtered.
            if (barcode == _lastDebounceCode && (now - _lastDebounceTime).TotalMilliseconds < DebounceMs)
                return;
            _lastDebounceCode = barcode;
            _lastDebounceTime = now;

            LastBarcode = barcode;
            LastScanTime = now;
            // Raised on the caller's thread: the serial event thread for line-ended codes, a pool
            // thread for flushed codes, and the UI thread for manual codes.
            BarcodeReceived?.Invoke(OpName, barcode);
        }

        /// <summary>模拟扫码（用于调试）</summary>
        public void ManualSend(string barcode)
        {
            if (!string.IsNullOrWhiteSpace(barcode))
                SubmitBarcode(barcode.Trim());
        }

        /// <summary>定时重连检测：每3秒检查一次串口状态，掉线后自动重连</summary>
        private void ReconnectTimer_Tick(object sender, EventArgs e)
        {
            // The poll skips a tick while a reopen is already running, when no port was ever set,
            // or while the port is still open.
            if (_reconnecting || string.IsNullOrWhiteSpace(ComPort)) return;
            if (IsConnected) return;

            _reconnecting = true;
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    try { TryReopen(); }
                    catch { }
                }
                finally { _reconnecting = false; }
            });
        }

        /// <summary>尝试重新打开串口（带日志输出）</summary>
        private void TryReopen()
        {
            try
            {
                // Reopening is tried only once the system lists the port name again, so an
                // unplugged reader costs one name lookup per tick.
                string[] ports = SerialPort.GetPortNames();
                bool exists = Array.Exists(ports, p => string.Equals(p, ComPort, StringComparison.OrdinalIgnoreCase));
                if (!exists) return;

                // Both the poll task and the read-error task can reach this point; the lock runs
                // them one after the other, and the second closes and replaces the port the first
                // opened.
                lock (_portLock)
                {
                    if (_serial != null)
                    {
                        try { if (_serial.IsOpen) _serial.Close(); } catch { }
                        try { _serial.Dispose(); } catch { }
                    }
                    // Disconnect or Dispose has run: the port stays closed.
                    else return;

                    _serial = new SerialPort
                    {
                        PortName = ComPort,
                        BaudRate = _baudRate,
                        Parity = Parity.None,
                        StopBits = StopBits.One,
                        ReadTimeout = 1000,
                        DtrEnable = true
                    };
                    _serial.DataReceived += Serial_DataReceived;
                    _serial.Open();
                }
                Log?.Invoke($"[{OpName}] 扫码枪自动重连成功 ({ComPort})");
            }
            catch (Exception ex)
            {
                Log?.Invoke($"[{OpName}] 扫码枪自动重连失败 ({ComPort})：{ex.Message}");
            }
        }

        public void Dispose()
        {
            // The guard makes repeated calls do nothing.
            if (_disposed) return;
            _disposed = true;
            Disconnect();
            // Timers are disposed only after Disconnect has stopped them.
            _flushTimer?.Dispose();
            _reconnectTimer?.Dispose();
        }
    }
}
