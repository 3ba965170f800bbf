namespace LORLAFEN.update.Controls
{
    partial class UclDownloadFile
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.gbProcess = new System.Windows.Forms.GroupBox();
            this.probar2 = new System.Windows.Forms.ProgressBar();
            this.probar1 = new System.Windows.Forms.ProgressBar();
            this.lab2 = new System.Windows.Forms.Label();
            this.lab1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.gbProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ListView);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 120);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "下载文件列表";
            // 
            // ListView
            // 
            this.ListView.AllowColumnReorder = true;
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader5});
            this.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView.HideSelection = false;
            this.ListView.Location = new System.Drawing.Point(3, 17);
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(304, 100);
            this.ListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListView.TabIndex = 1;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 0;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "文件名";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 140;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "文件大小";
            this.columnHeader7.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "状态";
            this.columnHeader5.Width = 80;
            // 
            // gbProcess
            // 
            this.gbProcess.Controls.Add(this.probar2);
            this.gbProcess.Controls.Add(this.probar1);
            this.gbProcess.Controls.Add(this.lab2);
            this.gbProcess.Controls.Add(this.lab1);
            this.gbProcess.Location = new System.Drawing.Point(4, 131);
            this.gbProcess.Name = "gbProcess";
            this.gbProcess.Size = new System.Drawing.Size(310, 120);
            this.gbProcess.TabIndex = 0;
            this.gbProcess.TabStop = false;
            this.gbProcess.Text = "正在下载文件";
            // 
            // probar2
            // 
            this.probar2.Location = new System.Drawing.Point(9, 82);
            this.probar2.Name = "probar2";
            this.probar2.Size = new System.Drawing.Size(295, 20);
            this.probar2.TabIndex = 2;
            // 
            // probar1
            // 
            this.probar1.Location = new System.Drawing.Point(9, 38);
            this.probar1.Name = "probar1";
            this.probar1.Size = new System.Drawing.Size(295, 20);
            this.probar1.TabIndex = 2;
            // 
            // lab2
            // 
            this.lab2.AutoSize = true;
            this.lab2.Location = new System.Drawing.Point(7, 64);
            this.lab2.Name = "lab2";
            this.lab2.Size = new System.Drawing.Size(77, 12);
            this.lab2.TabIndex = 0;
            this.lab2.Text = "正在下载文件";
            // 
            // lab1
            // 
            this.lab1.AutoSize = true;
            this.lab1.Location = new System.Drawing.Point(7, 21);
            this.lab1.Name = "lab1";
            this.lab1.Size = new System.Drawing.Size(89, 12);
            this.lab1.TabIndex = 0;
            this.lab1.Text = "已下载文件 0/0";
            // 
            // UclDownloadFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbProcess);
            this.Controls.Add(this.groupBox1);
            this.Name = "UclDownloadFile";
            this.Size = new System.Drawing.Size(316, 255);
            this.Load += new System.EventHandler(this.UclDownloadFile_Load);
            this.groupBox1.ResumeLayout(false);
            this.gbProcess.ResumeLayout(false);
            this.gbProcess.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbProcess;
        private System.Windows.Forms.ListView ListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label lab1;
        public System.Windows.Forms.ProgressBar probar1;
        private System.Windows.Forms.Label lab2;
        public System.Windows.Forms.ProgressBar probar2;
    }
}
