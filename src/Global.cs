/*
 * Configures Windows Forms, builds a window titled with the given name whose logo is centered and
 * fills it, then blocks in Application.Run until that window closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyteRio
{
    /// <summary>
    /// 程序全局
    /// </summary>
    internal static class Global
    {
        /// <summary>
        /// 设置Windows Forms并运行主窗口
        /// </summary>
        /// <param name="name">公司，作为主窗口标题</param>
        /// <param name="logo">公司logo，显示于主窗口</param>
        internal static void Start(string name, Image logo)
        {
            Application.EnableVisualStyles();
            // Both settings must come before any window is created, because
            // SetCompatibleTextRenderingDefault throws once one exists.
            Application.SetCompatibleTextRenderingDefault(false);
            Form main = new Form { Text = name };
            main.Controls.Add(new PictureBox { Image = logo, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.CenterImage });
            Application.Run(main);
        }
    }
}
