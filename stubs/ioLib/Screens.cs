// Stand-ins for the screens that belong to libraries outside this program: remote I/O quick
// configuration, backplane backup/restore, the data logger and the modules' configuration screens.
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class StandIn : Form
    {
        public StandIn(string what)
        {
            Text = what;
            Width = 360;
            Controls.Add(new Label { Text = "Stand-in for the " + what + " screen.", Dock = DockStyle.Top });
        }
    }
    public class RemoteConfig : StandIn
    {
        public RemoteConfig() : base("remote I/O quick configuration") { }
    }
    public class Auto_Config : StandIn
    {
        public Auto_Config() : base("backplane backup/restore") { }
    }
    public class Logger : StandIn
    {
        public Logger() : base("data logger") { }
    }
    /// <summary>
    /// Shows a module's ID and address and sets a new address on the port that the main window
    /// has opened.
    /// </summary>
    public class IOConfig : StandIn
    {
        CIO io;
        NumericUpDown numAddress = new NumericUpDown { Name = "numAddress", Maximum = 255, Top = 60 };
        Button btnSet = new Button { Name = "btnSet", Text = "Set Address", Top = 60, Left = 130, Width = 100 };
        Label lbResult = new Label { Name = "lbResult", Top = 100, Width = 340 };

        public IOConfig(CIO io, bool flag) : base(io.module.ID + " configuration")
        {
            this.io = io;
            Name = "IOConfig";
            Controls.Add(new Label { Text = io.module.ID + " at address " + io.netAddress, Top = 30, Width = 340 });
            numAddress.Value = io.netAddress;
            btnSet.Click += new EventHandler(btnSet_Click);
            Controls.AddRange(new Control[] { numAddress, btnSet, lbResult });
        }
        void btnSet_Click(object sender, EventArgs e)
        {
            // $AA2 answers !AATTCCFF; %AANNTTCCFF sends them back with the new address NN.
            string aa = io.netAddress.ToString("X2");
            byte nn = (byte)numAddress.Value;
            string config = IOAPI.SendCmd(io.usePort, "$" + aa + "2", io.useChecksum == 1);
            string reply = config == null ? null :
                IOAPI.SendCmd(io.usePort, "%" + aa + nn.ToString("X2") + config.Substring(3), io.useChecksum == 1);
            if (reply == null || reply[0] != '!')
            {
                lbResult.Text = "No reply from address " + io.netAddress;
                return;
            }
            io.netAddress = nn;
            lbResult.Text = "Address set to " + nn;
            EventCenter.RaiseUpdateAddress(nn);
        }
    }
}
