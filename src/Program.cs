/*
 * The entry point turns on visual styles and runs the update form on an STA thread, passing the
 * command-line arguments through unchanged.
 */
using System;
using System.Windows.Forms;

namespace LORLAFEN.update
{
    static class Program
    {
        /// <summary>
        /// update.exe：更新文件；update.exe 安装文件地址 安装文件大小：下载并运行安装文件
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmUpdate(args));
        }
    }
}
