/*
 * Hosts the update dialog, which holds one download control. If there are at least two arguments,
 * the control is built from the first two; otherwise it is built with none. When the control
 * raises Complete after an installer run, the form just closes. Otherwise the download control is
 * swapped for a finish panel that shows the local version and the description from update.xml.
 */
using System.Windows.Forms;
using System.Xml;
using LORLAFEN.update.Controls;
using LORLAFEN.update.FormCaller;

namespace LORLAFEN.update
{
    public class FrmUpdate : Form
    {
        public FrmUpdate(string[] args)
        {
            bool setup = args.Length >= 2;
            UclDownloadFile download = setup ? new UclDownloadFile(args[0], args[1]) : new UclDownloadFile();
            download.Complete += delegate
            {
                if (setup)
                {
                    //安装文件已运行，由它接着安装
                    Close();
                    return;
                }
                #region 显示升级完成
                UclUpdateFinish finish = new UclUpdateFinish();
                // Both values are read only after Complete, so they come from the update.xml in
                // place at that point.
                finish.labCurrentVersion.Text += LorraNex.GetLocalVersion();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Application.StartupPath + "\\update.xml");
                finish.txtDesc.Text = doc.DocumentElement.SelectSingleNode("description").InnerText;
                Controls.Remove(download);
                Controls.Add(finish);
                #endregion
            };
            Text = "升级";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            // The form is sized to the download control once; adding the finish panel does not
            // resize it.
            ClientSize = download.Size;
            Controls.Add(download);
        }
    }
}
