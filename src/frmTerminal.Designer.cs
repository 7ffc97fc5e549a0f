namespace DCON_Utility
{
    partial class frmTerminal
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

        private void InitializeComponent()
        {
            this.lbPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.cbBaudrate = new System.Windows.Forms.ComboBox();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.cbChecksum = new System.Windows.Forms.ComboBox();
            this.txtCmd = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbPort
            // 
            this.lbPort.Location = new System.Drawing.Point(8, 12);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(40, 20);
            this.lbPort.Text = "COM";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(50, 10);
            this.numPort.Maximum = 255;
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(50, 20);
            this.numPort.TabIndex = 0;
            // 
            // cbBaudrate
            // 
            this.cbBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudrate.Location = new System.Drawing.Point(110, 10);
            this.cbBaudrate.Name = "cbBaudrate";
            this.cbBaudrate.Size = new System.Drawing.Size(80, 21);
            this.cbBaudrate.TabIndex = 1;
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.Location = new System.Drawing.Point(200, 10);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(60, 21);
            this.cbFormat.TabIndex = 2;
            // 
            // cbChecksum
            // 
            this.cbChecksum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbChecksum.Location = new System.Drawing.Point(270, 10);
            this.cbChecksum.Name = "cbChecksum";
            this.cbChecksum.Size = new System.Drawing.Size(80, 21);
            this.cbChecksum.TabIndex = 3;
            // 
            // txtCmd
            // 
            this.txtCmd.Location = new System.Drawing.Point(8, 40);
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.Size = new System.Drawing.Size(262, 20);
            this.txtCmd.TabIndex = 4;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(280, 38);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(70, 24);
            this.btnSend.TabIndex = 5;
            this.btnSend.Text = "Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(8, 70);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(342, 220);
            this.txtLog.TabIndex = 6;
            // 
            // frmTerminal
            // 
            this.AcceptButton = this.btnSend;
            this.ClientSize = new System.Drawing.Size(360, 300);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.cbBaudrate);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.cbChecksum);
            this.Controls.Add(this.txtCmd);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.txtLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTerminal";
            this.Text = "Command Line";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.ComboBox cbBaudrate;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.ComboBox cbChecksum;
        private System.Windows.Forms.TextBox txtCmd;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txtLog;
    }
}
