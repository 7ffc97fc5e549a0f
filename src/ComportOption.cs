/*
 * Dialog for the shared search settings in Utility.sOption: the port, which baud rates and
 * checksum settings a search tries, and its one format. The constructor fills the lists from the
 * Var tables and takes each check state from sOption. OK writes the choices back and saves them
 * with Document.
 */
using System;
using System.Windows.Forms;

using LANNOTRA;

namespace DCON_Utility
{
    public partial class ComportOption : Form
    {
        public ComportOption()
        {
            InitializeComponent();

            numPort.Value = Utility.sOption.portNumber;
            // Item b of the list pairs with index b of useBaudrate, so useBaudrate needs an entry
            // for each BaudRateSelection rate.
            for (int b = 0; b < Var.BaudRateSelection.Length; b++)
                clbBaudrate.Items.Add(Var.BaudRateSelection[b], Utility.sOption.useBaudrate[b]);
            for (int c = 0; c < Var.checksumStr.Length; c++)
                clbChecksum.Items.Add(Var.checksumStr[c], Utility.sOption.useChecksum[c]);
            cbFormat.Items.AddRange(Var.parityS);
            // FormatIndex takes the first flag that is set, so a loaded file with several flags
            // set shows the earliest of them.
            cbFormat.SelectedIndex = Utility.sOption.FormatIndex();
        }
        void btnOK_Click(object sender, EventArgs e)
        {
            Utility.sOption.portNumber = (short)numPort.Value;
            for (int b = 0; b < Var.BaudRateSelection.Length; b++)
                Utility.sOption.useBaudrate[b] = clbBaudrate.GetItemChecked(b);
            for (int c = 0; c < Var.checksumStr.Length; c++)
                Utility.sOption.useChecksum[c] = clbChecksum.GetItemChecked(c);
            // These four lines set exactly one flag, the one whose PARITYINDEX matches the
            // selection, so FormatIndex then returns that same index; choosing Even (2) sets only
            // useEven.
            Utility.sOption.useN81 = cbFormat.SelectedIndex == (int)Var.PARITYINDEX.N81;
            Utility.sOption.useN82 = cbFormat.SelectedIndex == (int)Var.PARITYINDEX.N82;
            Utility.sOption.useEven = cbFormat.SelectedIndex == (int)Var.PARITYINDEX.Even;
            Utility.sOption.useOdd = cbFormat.SelectedIndex == (int)Var.PARITYINDEX.Odd;
            // Only OK saves; Cancel leaves sOption and the file as they were, since the
            // constructor only reads them.
            Document.SaveSearchOption();
        }
    }
}
