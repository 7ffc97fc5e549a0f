/*
 * Command-line window that sends one typed command at a chosen port, baud rate, format and
 * checksum setting, then logs the command with its reply.
 */
using System;
using System.Windows.Forms;

using LANNOTRA;

namespace DCON_Utility
{
    public partial class frmTerminal : Form
    {
        public frmTerminal()
        {
            InitializeComponent();

            numPort.Value = Utility.sOption.portNumber;
            foreach (int baudrate in Var.BaudRateSelection)
                cbBaudrate.Items.Add(baudrate);
            // The defaults are 9600 (index 3), N81 and checksum disabled.
            cbBaudrate.SelectedIndex = Array.IndexOf(Var.BaudRateSelection, 9600);
            cbFormat.Items.AddRange(Var.parityS);
            cbFormat.SelectedIndex = (int)Var.PARITYINDEX.N81;
            cbChecksum.Items.AddRange(Var.checksumStr);
            cbChecksum.SelectedIndex = 0;
        }
        /// <summary>
        /// Sends the command at the chosen settings and logs it with its reply.
        /// </summary>
        void btnSend_Click(object sender, EventArgs e)
        {
            short port = (short)numPort.Value;
            int f = cbFormat.SelectedIndex;
            // The port is opened and closed around each send, so nothing carries over between
            // sends. The format index maps to parity and stop bits; Even (2) gives parity 2 and
            // one stop bit.
            IOAPI.uart_Open(port, Var.BaudRateSelection[cbBaudrate.SelectedIndex], 8, Var.parityOfFormat[f], Var.stopBitOfFormat[f]);
            string reply = IOAPI.SendCmd(port, txtCmd.Text, cbChecksum.SelectedIndex == 1);
            IOAPI.uart_Close(port);

            // A null reply, when nothing answered, is logged as "(no reply)".
            txtLog.AppendText("> " + txtCmd.Text + "\r\n" + (reply ?? "(no reply)") + "\r\n");
        }
    }
}
