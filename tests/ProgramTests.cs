/*
 * Runs the program's entry point in-process and reads its main window from an Application.Idle
 * handler, because Application.Run blocks until that window closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyteRio.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// 程序入口打开标题为公司名、显示logo的主窗口
        /// </summary>
        [Fact]
        public void MainOpensTheMainWindow()
        {
            string title = null;
            bool logoShown = false;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // Unsubscribe first so the check runs once, since Idle fires every time the
                // message queue empties.
                Application.Idle -= idle;
                Form main = Application.OpenForms[0];
                title = main.Text;
                logoShown = main.Controls.OfType<PictureBox>().Any(p => p.Image != null);
                // Closing the main form ends Application.Run, so Invoke returns and the assertions
                // below can run.
                main.Close();
            };
            Application.Idle += idle;

            typeof(ZIP).Assembly.EntryPoint.Invoke(null, null);

            Assert.Equal("miraria", title);
            Assert.True(logoShown);
        }
    }
}
