/*
 * Updates the application in one of two modes, on a worker thread started when the control loads.
 * With a download URL it fetches one installer into a temp folder under the startup path and
 * launches it. Without one it loads an update manifest from the server and downloads the listed
 * files that apply to the local version into temp. It then moves those files and the trimmed
 * manifest into the application folder and deletes temp. The worker makes every UI change through
 * Invoke, DownloadFile streams each HTTP response to disk while driving probar2 and lab2, and
 * IsUnderFolder vets every path built from URL or manifest text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using LORLAFEN.update.FormCaller;
using DevExpress.XtraEditors;
using LORLAFEN.update.Utils;

namespace LORLAFEN.update.Controls
{
    public partial class UclDownloadFile : UserControl
    {
        public UclDownloadFile()
        {
            InitializeComponent();
        }
        /// <summary>
        /// A non-empty setupDownloadUrl selects installer mode in Download; newSetupSize is shown
        /// in the list exactly as passed.
        /// </summary>
        public UclDownloadFile(string setupDownloadUrl,string newSetupSize)
        {
            InitializeComponent();
            this.SetupDownloadUrl = setupDownloadUrl;
            this.NewSetupSize = newSetupSize;
        }
        private void UclDownloadFile_Load(object sender, EventArgs e)
        {
            #region 开始下载文件
            // Download runs each time Load fires, which happens once the control's handle exists,
            // so the worker's Invoke calls have a window to post to.
            StartDownload();
            #endregion
        }
        /// <summary>
        /// Worker thread handle; an abort of this thread is caught and ignored in Download.
        /// </summary>
        public Thread thread;
        // 下载链接
        private string SetupDownloadUrl;
        //文件大小
        private string NewSetupSize;

        private void StartDownload()
        {
            #region 开始下载
            //1、开启线程
            //1.1 结束lorlafen.exe进程，以便正确更新
            foreach (Process p in Process.GetProcesses())
            {
                // The name match ignores case, and the break means only the first matching process
                // is killed.
                if (p.ProcessName.ToLower() == "lorlafen")
                {
                    p.Kill();
                    break;
                }
            }
            //1.2 进行更新
            thread = new Thread(Download);
            // New threads are foreground by default, so this one keeps the process alive until
            // Download returns.
            thread.Start();

            #endregion
        }

        private void Download()
        {
            try
            {               
                #region 相关对象初始化
                // The trailing separator matters: file names and manifest folders are appended to
                // this string directly.
                string tempdic = Application.StartupPath + "\\temp\\";
                if (!System.IO.Directory.Exists(tempdic))
                {
                    System.IO.Directory.CreateDirectory(tempdic);//创建临时文件夹
                }
                #endregion

                if (!string.IsNullOrEmpty(SetupDownloadUrl))//更新下载
                {
                    #region 安装文件下载
                    int index = SetupDownloadUrl.LastIndexOf('/');
                    if (index != -1)
                    {
                        string fileName = SetupDownloadUrl.Substring(index + 1);
                        // A name such as ".." resolves to the startup folder, which is outside
                        // temp, so it is rejected here.
                        if (!IsUnderFolder(tempdic + fileName, tempdic))
                        {
                            throw new InvalidOperationException("安装文件名无效：" + fileName);
                        }
                        #region 显示文件列表和文件下载状态
                        UpdateFile file = new UpdateFile();
                        file.Name = fileName;
                        file.Size = NewSetupSize;
                        file.Status = "未下载";
                        file.DownloadUrl = SetupDownloadUrl;
                        file.SaveDic = tempdic;
                        file.SaveFullPath = tempdic + fileName;

                        List<UpdateFile> files = new List<UpdateFile>();
                        files.Add(file);
                        this.BindListView(files);
                        #endregion

                        #region 下载
                        if (this.IsHandleCreated)
                            Invoke(new EventHandler(delegate
                            {
                                lab1.Text = "已下载文件 0/1";
                                lab2.Text = "正在下载文件:" + fileName;
                                Application.DoEvents();
                            }));
                        // Blocks the worker until the whole file is written; probar2 takes its
                        // Maximum from the response length.
                        DownloadFile(file.DownloadUrl, file, this.probar2, lab2);

                        if (this.IsHandleCreated)
                            Invoke(new EventHandler(delegate
                            {
                                lab1.Text = "已下载文件 1/1";
                                probar1.Value = 100;
                                file.Status = "下载完成";
                                this.BindListView(files);
                                Application.DoEvents();

                                // Starts the downloaded file through the shell from temp, then
                                // raises Complete, both on the UI thread.
                                Process.Start(tempdic + fileName);
                                if (Complete != null)
                                    Complete(this, null);
                            }));
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region 文件更新
                    XmlDocument doc = new XmlDocument();
                    // A null XmlResolver stops the parser from fetching external DTDs or entities
                    // while loading the server response.
                    doc.XmlResolver = null;
                    string localVersion = LorraNex.GetLocalVersion();
                    // The query string sends the local version and flag; the response is parsed as
                    // XML straight from the URL, then saved into temp.
                    doc.Load(LorraNex.GetUpdateUrl() + "?oldversion=" + localVersion + "&flag=" + LorraNex.Flag + "&newupdatexml=1");//下载服务端的update.xml
                    string updateXmlPath = tempdic + "update.xml";
                    doc.Save(updateXmlPath);
                    #region 显示文件列表和文件下载状态
                    UpdateFile updateXml = new UpdateFile();
                    updateXml.Name = "update.xml";
                    updateXml.SaveDic = tempdic;
                    updateXml.Size = "2KB";
                    updateXml.SaveFullPath = updateXmlPath;
                    updateXml.Status = "下载完成";
                    #endregion

                    XmlDocument doc2 = new XmlDocument();
                    doc2.XmlResolver = null;
                    doc2.Load(tempdic + "\\update.xml");
                    XmlElement rootElement = doc2.DocumentElement;
                    XmlNode filelistNode = rootElement.SelectSingleNode("filelist");
                    // A leading '~' is dropped, so "~/files/" becomes "/files/" appended to the
                    // server URL.
                    string sourcepath = filelistNode.Attributes["sourcepath"].Value;
                    if (sourcepath.StartsWith("~"))
                    {
                        sourcepath = sourcepath.Substring(1);
                    }
                    string baseurl = LorraNex.GetServerUrl() + sourcepath;
                    List<UpdateFile> files = new List<UpdateFile>();
                    XmlNodeList nodes = filelistNode.ChildNodes;
                    if (nodes != null && nodes.Count > 0)
                    {
                        foreach (XmlNode node in nodes)
                        {
                            // Every child of filelist must carry name, dic, size and
                            // needupdateversion; a missing attribute, or a non-element child,
                            // throws and ends in the error message box.
                            string name = node.Attributes["name"].Value;
                            string dic = node.Attributes["dic"].Value;
                            if (!string.IsNullOrEmpty(dic))
                            {
                                dic = dic.Replace("/", "\\");
                            }
                            string size = node.Attributes["size"].Value;
                            string needupdateversion = node.Attributes["needupdateversion"].Value;

                            string relativePath = (dic ?? string.Empty) + name;
                            // Both the folder and the file must resolve inside temp and inside the
                            // startup folder, e.g. dic "..\" fails the first check and aborts the
                            // whole update.
                            if (!IsUnderFolder(tempdic + (dic ?? string.Empty), tempdic)
                                || !IsUnderFolder(tempdic + relativePath, tempdic)
                                || !IsUnderFolder(Application.StartupPath + "\\" + (dic ?? string.Empty), Application.StartupPath)
                                || !IsUnderFolder(Application.StartupPath + "\\" + relativePath, Application.StartupPath))
                            {
                                throw new InvalidOperationException("更新文件路径无效：" + relativePath);
                            }

                            string saveDic = tempdic;
                            if (!string.IsNullOrEmpty(dic))
                            {
                                if (!System.IO.Directory.Exists(tempdic + dic))
                                {
                                    System.IO.Directory.CreateDirectory(tempdic + dic);
                                }
                                saveDic = saveDic + dic;
                            }
                            bool needupdate = false;
                            // An empty version list means the file applies to every version;
                            // otherwise it is '|'-separated and matched exactly but ignoring case,
                            // e.g. "1.0|1.1" with local "1.1" selects the file.
                            if (string.IsNullOrEmpty(needupdateversion))
                            {
                                needupdate = true;
                            }
                            else
                            {
                                string[] versionArray = needupdateversion.Split(new char[] { '|' });
                                if (versionArray != null && versionArray.Length > 0)
                                {
                                    foreach (string temp in versionArray)
                                    {
                                        if (string.Compare(localVersion, temp, true) == 0)
                                        {
                                            needupdate = true;
                                        }
                                    }
                                }
                            }
                            if (needupdate)
                            {
                                UpdateFile updatefile = new UpdateFile();
                                updatefile.Name = name;
                                updatefile.Size = size;
                                updatefile.Status = "未下载";
                                updatefile.SaveDic = saveDic;
                                updatefile.SaveFullPath = saveDic + name;
                                updatefile.DownloadUrl = baseurl + dic + name;

                                files.Add(updatefile);
                                System.IO.FileInfo tempFile = new System.IO.FileInfo(updatefile.SaveFullPath);
                                // Removes any stale copy in temp; FileInfo.Delete does nothing
                                // when the file is absent.
                                tempFile.Delete();
                            }
                        }
                    }
                    // The file list is stripped before saving, so the update.xml later moved into
                    // the application folder carries no file list.
                    rootElement.RemoveChild(filelistNode);
                    doc2.Save(updateXmlPath);

                    this.BindListView(files);
                    if (files != null && files.Count > 0)
                    {
                        #region 下载文件
                        // Integer division: with 3 files each step is 33 and probar1 ends at 99;
                        // with more than 100 files the step is 0.
                        int i = 0; int fileCount = files.Count; int processValue = 100 / fileCount;
                        foreach (UpdateFile file in files)
                        {
                            if (this.IsHandleCreated)
                                Invoke(new EventHandler(delegate
                                {
                                    // The delegate reads the captured i; Invoke waits for it to
                                    // run, so it sees the count before this file.
                                    lab1.Text = "已下载文件 " + i + "/" + fileCount;
                                    lab2.Text = "正在下载文件:" + file.Name;

                                    probar2.Value = 0;

                                    Application.DoEvents();
                                }));
                            DownloadFile(file.DownloadUrl, file, this.probar2, lab2);
                            i++;
                            if (this.IsHandleCreated)
                                Invoke(new EventHandler(delegate
                                {
                                    file.Status = "下载完成";
                                    probar1.Value = processValue * i;
                                    this.BindListView(files);
                                    Application.DoEvents();
                                }));
                        }
                        #endregion
                    }
                    // Added last so the manifest is moved into place after every downloaded file.
                    files.Add(updateXml);
                    this.BindListView(files);
                    if (this.IsHandleCreated)
                        Invoke(new EventHandler(delegate
                        {
                            // The whole install phase runs on the UI thread inside this Invoke,
                            // with DoEvents keeping the window painting.
                            gbProcess.Text = "正在更新文件";

                            probar1.Value = 0;
                            probar2.Value = 0;
                            probar2.Maximum = 100;

                            Application.DoEvents();
                            int totalLength = files.Count; int totalValue = 0;
                            // totalLength is at least 1 because update.xml was just added, so this
                            // division cannot be by zero.
                            int value = 100 / totalLength;
                            foreach (UpdateFile file in files)
                            {
                                probar2.Value = 0; lab1.Text = "已更新文件 " + totalValue + "/" + totalLength; lab2.Text = "正在更新文件:" + file.Name;
                                Application.DoEvents();

                                string fileName = file.Name;
                                // Target folder is the startup path plus the part of SaveDic past
                                // temp; for update.xml that part is empty, giving the startup
                                // folder itself.
                                string currentdic = Application.StartupPath + "\\" + file.SaveDic.Substring(tempdic.Length);
                                if ((!string.IsNullOrEmpty(currentdic)) && (!System.IO.Directory.Exists(currentdic)))
                                {
                                    System.IO.Directory.CreateDirectory(currentdic);
                                }
                                System.IO.FileInfo tempfile = new System.IO.FileInfo(currentdic + fileName);
                                // The existing file is removed first because File.Move throws when
                                // the destination already exists.
                                tempfile.Delete();
                                System.IO.File.Move(file.SaveFullPath, currentdic + fileName);
                                totalValue++;
                                file.Status = "更新完成";

                                // Fills probar2 to 100 after the move; it tracks no real work.
                                for (int i = 1; i <= 100; i++)
                                {
                                    probar2.Value = i;
                                }
                                probar1.Value = value * totalValue;
                                this.BindListView(files);
                                Application.DoEvents();
                            }
                            // Runs only after every file has been moved out, deleting temp and
                            // anything left in it.
                            System.IO.Directory.Delete(tempdic, true);
                        }));
                    if (this.IsHandleCreated)
                        Invoke(new EventHandler(delegate
                        {
                            // Raised after the install Invoke has returned, so listeners see the
                            // files already in place.
                            if (Complete != null)
                                Complete(this, null);
                        }));
                    #endregion
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any other error stops the update and is shown from the worker thread; Complete
                // is not raised.
                System.Windows.Forms.MessageBox.Show("程序出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites SaveFullPath with the response body; prog and labProcess2 may be null, and
        /// then only the file is written.
        /// </summary>
        public void DownloadFile(string URL, UpdateFile updateFile, ProgressBar prog, Label labProcess2)
        {
            System.Net.HttpWebResponse response = null;
            System.IO.Stream st = null;
            System.IO.Stream so = null;
            try
            {
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                // Timeout is in milliseconds: 1200000 ms is 20 minutes for getting the response.
                request.Timeout = 1200000;
                response = (System.Net.HttpWebResponse)request.GetResponse();
                long totalBytes = response.ContentLength;
                this.Invoke(new EventHandler(delegate
                {
                    //长度未知时为-1，保留原有的Maximum
                    if (prog != null && totalBytes >= 0)
                    {
                        // ProgressBar.Maximum is an int, so bodies over int.MaxValue bytes cap the
                        // bar there.
                        prog.Maximum = (int)Math.Min(totalBytes, int.MaxValue);
                    }
                }));
                st = response.GetResponseStream();
                so = new System.IO.FileStream(updateFile.SaveFullPath, System.IO.FileMode.Create);
                long totalDownloadedByte = 0;
                // Reads in 10 KB chunks until Read returns 0 at end of stream.
                byte[] by = new byte[1024 * 10];
                int osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                    so.Write(by, 0, osize);
                    // One synchronous Invoke per chunk: the worker waits for the UI to update
                    // before reading more.
                    this.Invoke(new EventHandler(delegate
                    {
                        if (prog != null)
                        {
                            // Clamped because an unknown length leaves the old Maximum, e.g. 100,
                            // which the byte count soon passes.
                            prog.Value = (int)Math.Min(totalDownloadedByte, prog.Maximum);
                        }
                        if (labProcess2 != null)
                        {
                            // With an unknown length totalBytes is -1 and GetFileSize shows it as
                            // "0".
                            labProcess2.Text = "正在下载文件:" + updateFile.Name + " (" + UclDownloadFile.GetFileSize(totalDownloadedByte) + "/" + UclDownloadFile.GetFileSize(totalBytes) + ")";
                        }
                        Application.DoEvents();
                    }));
                    osize = st.Read(by, 0, by.Length);
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged; the finally block still closes everything and Download
                // reports the error.
                throw;
            }
            finally
            {
                // Closed in order file, response stream, response; each may still be null if an
                // earlier step threw.
                if (so != null)
                    so.Close();
                if (st != null)
                    st.Close();
                if (response != null)
                    response.Close();
            }
        }
        /// <summary>
        /// Resolves both paths to absolute form and tests a prefix, e.g. "C:\app\temp\..\x" becomes
        /// "C:\app\x", which does not start with "C:\app\temp\", so it returns false.
        /// </summary>
        private static bool IsUnderFolder(string path, string folder)
        {
            string full = System.IO.Path.GetFullPath(path);
            string root = System.IO.Path.GetFullPath(folder);
            // The added separator stops a sibling such as "C:\app\temp2" from matching root
            // "C:\app\temp".
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            // The second test accepts the folder itself, since "C:\app\temp" plus a separator
            // equals the root.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                || string.Equals(full + System.IO.Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 获取文件大小的格式化字符串
        /// </summary>
        /// <param name="fileSize">文件大小</param>
        /// <returns>文件大小的格式化字符串</returns>
        public static string GetFileSize(long fileSize)
        {
            // Zero or negative sizes give "0"; 512 gives "512B", 1536 gives "1.50K" and 3145728
            // gives "3.00M", where "n" uses the current culture's separators.
            string size = "0";
            if (fileSize > 0)
            {
                if (fileSize > 0 && fileSize < 1024)
                {
                    return fileSize.ToString() + "B";
                }
                else if (fileSize >= 1024 && fileSize < 1024 * 1024)
                {
                    return ((float)fileSize / 1024).ToString("n") + "K";
                }
                else if (fileSize >= 1048576)
                {
                    size = ((float)fileSize / 1048576).ToString("n") + "M";
                }
            }
            return size;
        }
        #region 更新相关
        /// <summary>
        /// Clears and rebuilds every row from the list; a null or empty list leaves the rows as
        /// they were, and nothing happens before the handle exists.
        /// </summary>
        private void BindListView(List<UpdateFile> files)
        {
            if (this.IsHandleCreated)
                Invoke(new EventHandler(delegate
                {
                    if (files != null && files.Count > 0)
                    {
                        ListView.Items.Clear();
                        foreach (UpdateFile file in files)
                        {
                            // BeginUpdate and EndUpdate wrap each single row, so the list may
                            // repaint once per file.
                            ListView.BeginUpdate();
                            ListViewItem item = new ListViewItem();
                            item.Text = "";
                            item.SubItems.Add(file.Name);
                            item.SubItems.Add(file.Size);
                            item.SubItems.Add(file.Status);
                            ListView.Items.Add(item);
                            ListView.EndUpdate();
                        }
                    }
                }));
        }
        #endregion

        /// <summary>
        /// Raised on the UI thread with null event args when either update mode finishes.
        /// </summary>
        public event EventHandler Complete;
    }
}
