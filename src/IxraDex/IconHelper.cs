/*
 * Sets a form's icon from the first file that exists among three candidates: the startup folder,
 * the assembly's folder and the current directory. If none exists, it falls back to the icon
 * associated with the executable, and any error leaves the form's icon unchanged.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace IxraDex
{
    public static class IconHelper
    {
        private static readonly string[] IconSearchPaths = new[]
        {
            Path.Combine(Application.StartupPath, "任务管理.ico"),
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? "", "任务管理.ico"),
            "任务管理.ico"
        };

        public static void ApplyIcon(Form form)
        {
            try
            {
                foreach (var p in IconSearchPaths)
                {
                    if (File.Exists(p)) { form.Icon = new Icon(p); return; }
                }
                form.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch { }
        }
    }
}
