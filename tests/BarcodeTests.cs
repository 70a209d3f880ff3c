/*
 * Checks that connecting a BarcodeScanner to a port that cannot be opened returns false, leaves
 * IsConnected false, and raises Log with the 扫码枪连接失败 message.
 */
using Xunit;

namespace IxraDex.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void Connect_ToAPortThatCannotBeOpened_FailsAndSaysSo()
        {
            // What the settings page's 连接 does before it shows "连接失败，请检查COM口".
            using (var scanner = new BarcodeScanner("OP10", MesWorkForm.BarcodeBaudRate))
            {
                string log = null;
                scanner.Log += m => log = m;
                Assert.False(scanner.Connect("/dev/ttyIXRA9"));
                Assert.False(scanner.IsConnected);
                Assert.Contains("扫码枪连接失败", log);
            }
        }
    }
}
