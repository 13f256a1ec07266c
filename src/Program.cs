/*
 * Starts the application: it installs a handler that shows the messages of unhandled exceptions,
 * sets DPI awareness from a desktop measurement, then passes the name and logo to Global.Start.
 * The ZIP class unpacks an archive under one target directory. Any entry that resolves to a path
 * outside that directory stops the extraction, and files that already exist are left as they are.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.IO.Compression;

namespace SyteRio
{
    internal static class Program
    {
        /// <summary>
        /// 公司
        /// </summary>
        internal static string Name = "miraria";
        /// <summary>
        /// 公司logo
        /// </summary>
        internal static Image Logo = Properties.Resources.logo;

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        [DllImport("user32.dll")]
        public static extern bool SetProcessDPIAware();

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                // Only one level of InnerException is unwrapped. Messages that contain either of
                // the two listed phrases are not shown.
                AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                {
                    Exception exception = e.ExceptionObject as Exception;
                    if (exception.InnerException != null)
                        exception = exception.InnerException;
                    if (exception.Message.IndexOf("尝试除以零") == -1 && exception.Message.IndexOf("忽略") == -1)
                        MessageBox.Show(exception.Message);
                };
                SetUI();
                Global.Start(Name, Logo);
            }
            catch (Exception ex)
            {
                // Any failure during startup shows the message together with the stack trace, so
                // the user sees where it failed.
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 读取本地txt第一行信息
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <returns></returns>
        private static string ReadLine(string path)
        {
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                return reader.ReadLine();
            }
        }

        private static void SetUI()
        {
            try
            {
                System.Version version = Environment.OSVersion.Version;

                // SetProcessDPIAware is only attempted when the OS major version is 6 or higher.
                if (version.Major >= 6)
                {
                    using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        // The device value read with index 118 is compared with 1920. Below that,
                        // the process declares itself DPI-aware; otherwise Windows keeps scaling
                        // it. Any failure in this step is swallowed, so startup continues.
                        int desktopWidth = GetDeviceCaps(graphics.GetHdc(), 118);
                        if (desktopWidth < 1920)
                            SetProcessDPIAware();
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// ZIP解压缩
    /// </summary>
    public static class ZIP
    {
        /// <summary>
        /// 解压缩zip文件
        /// </summary>
        /// <param name="path">zip文件路径</param>
        /// <param name="targetDir">目标文件夹</param>
        public static void Decompress(string path, string targetDir = null)
        {
            // By default the target is a folder next to the archive with the archive's name, e.g.
            // C:\d\pack.zip becomes C:\d\pack.
            if (string.IsNullOrEmpty(targetDir))
                targetDir = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));
            if (!Directory.Exists(targetDir)) Directory.CreateDirectory(targetDir);
            var baseDir = Path.GetFullPath(targetDir);
            // The trailing separator makes the prefix test in GetEntryPath exact. Without it,
            // C:\d\pack2 would pass as being inside C:\d\pack.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            using (System.IO.Compression.ZipArchive zipArchive = System.IO.Compression.ZipFile.OpenRead(path))
            {
                var len = zipArchive.Entries.Count;
                for (int i = 0; i < len; i++)
                {
                    var entry = zipArchive.Entries[i];
                    // Entries whose names end in '/' are directories and are only created, never
                    // extracted.
                    if (entry.FullName.EndsWith("/")) //目录
                    {
                        var entryDir = GetEntryPath(baseDir, entry.FullName);
                        if (!Directory.Exists(entryDir))
                            Directory.CreateDirectory(entryDir);
                    }
                    else
                    {
                        // The parent folder must exist before ExtractToFile can write, so it is
                        // created from the part of the name before the last '/'.
                        var lastIndex = entry.FullName.LastIndexOf('/');
                        if (lastIndex > -1)
                        {
                            var entryDir = GetEntryPath(baseDir, entry.FullName.Substring(0, lastIndex));
                            if (!Directory.Exists(entryDir))
                                Directory.CreateDirectory(entryDir);
                        }
                        var fullName = GetEntryPath(baseDir, entry.FullName);
                        // Existing files are skipped, not overwritten.
                        if (!File.Exists(fullName))
                            entry.ExtractToFile(fullName);
                    }
                }
            }
        }

        private static string GetEntryPath(string baseDir, string relativePath)
        {
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, relativePath));
            // A separator is appended before the check so that the base directory itself passes.
            // For example, "sub/.." resolves to C:\d\pack, which becomes C:\d\pack\.
            var checkPath = fullPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? fullPath : fullPath + Path.DirectorySeparatorChar;
            // The match ignores case. An entry such as "../x.txt" resolves to C:\d\x.txt and
            // throws. That ends the extraction, and files already written stay on disk.
            if (!checkPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entry is outside the target directory: " + relativePath);
            return fullPath;
        }
    }
}
