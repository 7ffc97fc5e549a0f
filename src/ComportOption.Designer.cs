namespace DCON_Utility
{
    partial class ComportOption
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
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.clbBaudrate = new System.Windows.Forms.CheckedListBox();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.clbChecksum = new System.Windows.Forms.CheckedListBox();
            this.lbFormat = new System.Windows.Forms.Label();
            this.cbFormat = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbPort
            // 
            this.lbPort.Location = new System.Drawing.Point(8, 12);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(100, 20);
            this.lbPort.Text = "COM Port";
            // 
            // numPort
            // 
            this.numPort.Location = new System.Drawing.Point(120, 10);
            this.numPort.Maximum = 255;
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(60, 20);
            this.numPort.TabIndex = 0;
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Location = new System.Drawing.Point(8, 40);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(100, 20);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // clbBaudrate
            // 
            this.clbBaudrate.CheckOnClick = true;
            this.clbBaudrate.Location = new System.Drawing.Point(120, 40);
            this.clbBaudrate.Name = "clbBaudrate";
            this.clbBaudrate.Size = new System.Drawing.Size(120, 130);
            this.clbBaudrate.TabIndex = 1;
            // 
            // lbChecksum
            // 
            this.lbChecksum.Location = new System.Drawing.Point(8, 180);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(100, 20);
            this.lbChecksum.Text = "Checksum";
            // 
            // clbChecksum
            // 
            this.clbChecksum.CheckOnClick = true;
            this.clbChecksum.Location = new System.Drawing.Point(120, 180);
            this.clbChecksum.Name = "clbChecksum";
            this.clbChecksum.Size = new System.Drawing.Size(120, 40);
            this.clbChecksum.TabIndex = 2;
            // 
            // lbFormat
            // 
            this.lbFormat.Location = new System.Drawing.Point(8, 232);
            this.lbFormat.Name = "lbFormat";
            this.lbFormat.Size = new System.Drawing.Size(100, 20);
            this.lbFormat.Text = "Format";
            // 
            // cbFormat
            // 
            this.cbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFormat.Location = new System.Drawing.Point(120, 230);
            this.cbFormat.Name = "cbFormat";
            this.cbFormat.Size = new System.Drawing.Size(120, 21);
            this.cbFormat.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(40, 268);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(140, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // ComportOption
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(260, 306);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.numPort);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.clbBaudrate);
            this.Controls.Add(this.lbChecksum);
            this.Controls.Add(this.clbChecksum);
            this.Controls.Add(this.lbFormat);
            this.Controls.Add(this.cbFormat);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComportOption";
            this.Text = "COM Port Search Option";
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.CheckedListBox clbBaudrate;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.CheckedListBox clbChecksum;
        private System.Windows.Forms.Label lbFormat;
        private System.Windows.Forms.ComboBox cbFormat;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
