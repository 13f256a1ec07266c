using System.Drawing;

namespace SyteRio.Properties
{
    /// <summary>
    /// 程序资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 公司logo（空白占位图，嵌入于程序集的 Properties/logo.png）
        /// </summary>
        internal static Image logo
        {
            get { return new Bitmap(typeof(Resources), "logo.png"); }
        }
    }
}
