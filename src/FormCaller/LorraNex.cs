/*
 * Reads the updater's settings: the product flag, the update.xml address and the server address
 * come straight from the AppSettings section of the program's config file, while the installed
 * version is read from update.xml in the startup folder.
 */
using System.Configuration;
using System.Windows.Forms;
using System.Xml;

namespace LORLAFEN.update.FormCaller
{
    /// <summary>
    /// 更新程序的设置
    /// </summary>
    public static class LorraNex
    {
        /// <summary>
        /// 产品标识
        /// </summary>
        public static string Flag
        {
            get { return ConfigurationManager.AppSettings["Flag"]; }
        }

        /// <summary>
        /// 服务端update.xml的地址
        /// </summary>
        public static string GetUpdateUrl()
        {
            return ConfigurationManager.AppSettings["UpdateUrl"];
        }

        /// <summary>
        /// 更新服务器地址，不带结尾的/
        /// </summary>
        public static string GetServerUrl()
        {
            return ConfigurationManager.AppSettings["ServerUrl"];
        }

        /// <summary>
        /// 程序目录下update.xml中的版本
        /// </summary>
        public static string GetLocalVersion()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, any external DTD or entity the file names is not fetched.
            doc.XmlResolver = null;
            doc.Load(Application.StartupPath + "\\update.xml");
            // The file is read on every call, so a version just written by an update is seen; if
            // the version element is missing, SelectSingleNode returns null and InnerText throws.
            return doc.DocumentElement.SelectSingleNode("version").InnerText;
        }
    }
}
