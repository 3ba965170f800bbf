/*
 * Holds one row of the download list: name, size text and status for display, plus source URL and
 * save location. Download fills it, DownloadFile writes to SaveFullPath, and the install step
 * derives the target folder from SaveDic.
 */
namespace LORLAFEN.update.Utils
{
    /// <summary>
    /// 文件列表
    /// </summary>
    public class UpdateFile
    {
        private string name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Display text only, such as "2KB" or the manifest's value; never parsed.
        /// </summary>
        private string size;

        /// <summary>
        /// 大小
        /// </summary>
        public string Size
        {
            get { return size; }
            set { size = value; }
        }
        private string status;

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private string downloadUrl;
        /// <summary>
        /// 下载地址
        /// </summary>
        public string DownloadUrl
        {
            get { return downloadUrl; }
            set { downloadUrl = value; }
        }
        /// <summary>
        /// Must end with a separator and sit under temp, because the install step cuts the temp
        /// prefix off it and appends Name.
        /// </summary>
        private string saveDic;
        /// <summary>
        /// 保存目录
        /// </summary>
        public string SaveDic
        {
            get { return saveDic; }
            set { saveDic = value; }
        }
        private string saveFullPath;
        /// <summary>
        /// 保存文件全路径
        /// </summary>
        public string SaveFullPath
        {
            get { return saveFullPath; }
            set { saveFullPath = value; }
        }
    }
}
