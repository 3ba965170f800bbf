namespace LORLAFEN.update.Controls
{
    partial class UclUpdateFinish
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
            this.labCurrentVersion = new System.Windows.Forms.Label();
            this.labFinish = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDesc = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // labCurrentVersion
            // 
            this.labCurrentVersion.AutoSize = true;
            this.labCurrentVersion.Location = new System.Drawing.Point(7, 28);
            this.labCurrentVersion.Name = "labCurrentVersion";
            this.labCurrentVersion.Size = new System.Drawing.Size(185, 12);
            this.labCurrentVersion.TabIndex = 4;
            this.labCurrentVersion.Text = "daltara已升级到最新版：";
            // 
            // labFinish
            // 
            this.labFinish.AutoSize = true;
            this.labFinish.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labFinish.Location = new System.Drawing.Point(6, 7);
            this.labFinish.Name = "labFinish";
            this.labFinish.Size = new System.Drawing.Size(67, 14);
            this.labFinish.TabIndex = 3;
            this.labFinish.Text = "升级完成";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "当前版本更新内容如下：";
            // 
            // txtDesc
            // 
            this.txtDesc.BackColor = System.Drawing.Color.White;
            this.txtDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDesc.Location = new System.Drawing.Point(6, 64);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.ReadOnly = true;
            this.txtDesc.Size = new System.Drawing.Size(307, 187);
            this.txtDesc.TabIndex = 5;
            this.txtDesc.Text = "";
            // 
            // UclUpdateFinish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDesc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labCurrentVersion);
            this.Controls.Add(this.labFinish);
            this.Name = "UclUpdateFinish";
            this.Size = new System.Drawing.Size(316, 255);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.RichTextBox txtDesc;
        public System.Windows.Forms.Label labCurrentVersion;
        private System.Windows.Forms.Label labFinish;
    }
}
