// Stand-in for the 87PN offline configuration screen, which belongs to a library outside this
// program.
using System.Windows.Forms;

namespace LANNOTRA
{
    public class frm87Pn : Form
    {
        public frm87Pn()
        {
            Text = "Offline Configuration for 87PN";
            Controls.Add(new Label { Text = "Stand-in for the 87PN offline configuration screen.", Dock = DockStyle.Fill });
        }
    }
}
