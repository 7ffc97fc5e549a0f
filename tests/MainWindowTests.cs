/*
 * Drives the main window through reflection: it reads the window's private fields, calls its
 * toolbar handler directly and joins the list rows into strings that the tests compare. Any dialog
 * a click opens is modal, so a timer set up beforehand acts on it once it is active. The
 * constructor resets every piece of shared static state the window reads: the saved options file,
 * Utility.sOption, the environment settings behind Platform, the selected slot and the event
 * center. Dispose closes the window. Tests run one at a time because they share that state and the
 * process environment.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using DCON_Utility;
using LANNOTRA;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DCON_Utility.Tests
{
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Set by Start and closed by Dispose; it stays null in a test that never calls Start.
        /// </summary>
        frmMain main;

        public MainWindowTests()
        {
            // Each test starts as the program does: no saved options, a PC, and only its own window
            // listening to the event center.
            File.Delete(Path.Combine(Platform.GetAppPath(), "SearchOption.xml"));
            // A fresh options object keeps values that an earlier test set in memory from carrying
            // over.
            Utility.sOption = new LANNOTRA.SearchOption();
            // With these cleared, Platform reports a PC: platform 0, no slots and the name PC.
            foreach (string name in new string[] { "DCON_PLATFORM", "DCON_PACNAME", "DCON_SLOTS" })
                Environment.SetEnvironmentVariable(name, null);
            Platform.selectedSlot = -1;
            // Clears every non-public static field of EventCenter, so handlers that earlier tests
            // attached to its events do not run here.
            foreach (FieldInfo f in typeof(EventCenter).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                f.SetValue(null, null);
        }
        public void Dispose()
        {
            if (main != null)
                main.Close();
        }
        void Start()
        {
            // Start does not fail if activation never comes; it waits at most 100 rounds of 50 ms,
            // about five seconds, pumping messages each round.
            main = new frmMain();
            main.Show();
            // A user acts once the window manager has activated the window: before that, the
            // program shows no error boxes.
            for (int i = 0; i < 100 && !Get<bool>("activated"); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }
        T Get<T>(string name)
        {
            // A misspelt name makes GetField return null, and the call then throws.
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }
        void Click(string tag)
        {
            // Invokes the handler directly with the button's toolbar as sender; nothing happens if
            // no tag matches. The call returns only after any modal dialog it opens has closed.
            foreach (ToolBarButton b in Get<ToolBar>("searchBar").Buttons)
                if ((string)b.Tag == tag)
                    typeof(frmMain).GetMethod("searchBar_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(main, new object[] { b.Parent, new ToolBarButtonClickEventArgs(b) });
        }
        string[] Rows()
        {
            ListView lstV = Get<ListView>("lstV");
            string[] rows = new string[lstV.Items.Count];
            // Each subitem's text is followed by a bar, so subitems 7017 and 1[1h] give
            // "7017|1[1h]|"; appending to a null entry treats it as empty.
            for (int i = 0; i < rows.Length; i++)
                foreach (ListViewItem.ListViewSubItem s in lstV.Items[i].SubItems)
                    rows[i] += s.Text + "|";
            return rows;
        }
        // Runs act on the form of that type or name once it has been active for a quarter second,
        // as a user would: the window manager makes it active before its Activated event comes.
        static void WhenShown(string name, Action<Form> act)
        {
            Timer t = new Timer { Interval = 50 };
            int ticks = 0;
            // The tick runs on the UI thread, including inside a modal dialog's message loop. Only
            // ticks that find the matching form active are counted, and the count is not reset in
            // between.
            t.Tick += delegate
            {
                Form f = Form.ActiveForm;
                if (f != null && (f.Name == name || f.GetType().Name == name) && ++ticks == 5)
                {
                    // Stopping before act makes it run once, even if act opens another modal form.
                    t.Stop();
                    act(f);
                }
            };
            t.Start();
        }
        static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested controls as well; it throws if no control has that name.
            return (T)f.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartsWithTitleAndSavedOptions()
        {
            Utility.sOption.portNumber = 3;
            Utility.sOption.startAddress = 5;
            Utility.sOption.endAddress = 40;
            Document.SaveSearchOption();
            // Replacing the in-memory options means the values checked after Start can only come
            // from the saved file.
            Utility.sOption = new LANNOTRA.SearchOption();

            Start();
            Assert.StartsWith("DCON Utility Pro CE V ", main.Text);
            Assert.Equal(3, Utility.sOption.portNumber);
            Assert.Equal("5", Get<TextBox>("txtStart").Text);
            Assert.Equal("40", Get<TextBox>("txtEnd").Text);
            Assert.Empty(Rows());

            string caption = null;
            // Registered before the click, because the about box is modal and Click returns only
            // once it is closed.
            WhenShown("MessageBoxForm", f => { caption = f.Text; f.Close(); });
            Click("about");
            Assert.Equal("Related DLL Version", caption);
        }

        [Fact]
        public void SearchListsTheModulesOnCom1()
        {
            Start();
            // A range that is not a number is reported, not thrown.
            string error = null;
            EventCenter.ExceptionEvent += (source, msg) => error = msg;
            WhenShown("MessageBoxForm", f => f.Close());
            // An empty start address cannot be parsed, which the window reports through
            // ExceptionEvent and a message box.
            Get<TextBox>("txtStart").Text = "";
            Click("startsearch");
            Assert.Equal("Invalid start or end address", error);

            Get<TextBox>("txtStart").Text = "0";
            Click("startsearch");
            Assert.Equal(new string[] {
                "7017|1[1h]|9600|Disable|N81|Remote I/O|[DCON]8-channel analog input|",
                "RU-87P8|8[8h]|9600|Disable|N81|Auto Config. Disable[O,O,O,O,O,O,O,O]|[DCON]8-slot expansion unit|",
                "87017|2[2h]|115200|Disable|N81|Remote I/O|[DCON]8-channel analog input|",
                "RU-87P4|5[5h]|115200|Disable|N81|Auto Config. Enable[O,X,O,O]|[DCON]4-slot expansion unit|",
                " -87057|6[6h]|115200|Disable|N81|87PN Slot 0|[DCON]16-channel digital output|",
                " -87017|7[7h]|115200|Disable|N81|87PN Slot 1|[DCON]8-channel analog input|" }, Rows());
        }
        [Fact]
        public void StopDuringSearchEndsIt()
        {
            Start();
            int last = -1;
            // The handler runs once for each address probed. Clicking stop at address 3 must leave
            // last at 3, so no higher address is probed after the stop.
            EventCenter.SearchingEvent += io =>
            {
                last = io.netAddress;
                if (io.netAddress == 3)
                    Click("stopsearch");
            };
            Click("startsearch");
            Assert.Equal(3, last);
            Assert.Equal(new string[] { "7017|1[1h]|9600|Disable|N81|Remote I/O|[DCON]8-channel analog input|" }, Rows());
        }
        [Fact]
        public void BackplaneSearchListsTheSlots()
        {
            Environment.SetEnvironmentVariable("DCON_PLATFORM", "1");
            Environment.SetEnvironmentVariable("DCON_SLOTS", "2");
            // Port 0 on a controller with two slots makes the window offer the slot range 0 to 2
            // instead of addresses.
            Utility.sOption.portNumber = 0;
            Document.SaveSearchOption();
            Start();
            Assert.Equal("0", Get<TextBox>("txtStart").Text);
            Assert.Equal("2", Get<TextBox>("txtEnd").Text);
            Click("startsearch");
            Assert.Equal(new string[] {
                "87017|Slot0|115200|Disable|N81||[DCON]8-channel analog input|",
                "8017|Slot1|-|-|-||[8KIO]8-channel analog input|" }, Rows());
            // The window is closed before the environment changes, so the next Start builds it for
            // the new controller.
            main.Close();

            // A controller named WP5231 has no slots: its XV board answers on the backplane port.
            Environment.SetEnvironmentVariable("DCON_PLATFORM", "5");
            Environment.SetEnvironmentVariable("DCON_PACNAME", "WP5231");
            Environment.SetEnvironmentVariable("DCON_SLOTS", "0");
            // The previous search selected slots through ChangeToSlot, so the slot is reset as the
            // constructor does.
            Platform.selectedSlot = -1;
            Start();
            Click("startsearch");
            Assert.Equal(new string[] {
                "XV107|0[0h]|115200|Disable|N81||[DCON]8-channel digital input, 8-channel digital output|" }, Rows());
        }
        [Fact]
        public void AcceptedComPortOptionsAreSearchedAndKept()
        {
            Start();
            WhenShown("ComportOption", f =>
            {
                Find<NumericUpDown>(f, "numPort").Value = 2;
                Find<ComboBox>(f, "cbFormat").SelectedIndex = 3;
                // Changes made and then cancelled must leave the options as they were: port 1 and
                // N81.
                f.CancelButton.PerformClick();
            });
            Click("comport");
            Assert.Equal(1, Utility.sOption.portNumber);
            Assert.True(Utility.sOption.useN81);

            WhenShown("ComportOption", f =>
            {
                CheckedListBox baudrates = Find<CheckedListBox>(f, "clbBaudrate");
                // Only the fourth baud rate stays checked; after the restart the status bar shows
                // it as 9600, with both checksum settings and Even parity.
                for (int b = 0; b < baudrates.Items.Count; b++)
                    baudrates.SetItemChecked(b, b == 3);
                Find<CheckedListBox>(f, "clbChecksum").SetItemChecked(1, true);
                Find<ComboBox>(f, "cbFormat").SelectedIndex = 2;
                f.AcceptButton.PerformClick();
            });
            Click("comport");
            main.Close();

            // A restart reads the saved options, and the search tries only them.
            Start();
            string tries = "";
            // The status bar is read each time address 0 is probed, so the string holds one line
            // per setting combination tried.
            EventCenter.SearchingEvent += io =>
            {
                if (io.netAddress == 0)
                    tries += Get<StatusBar>("statusBar").Text + "\n";
            };
            Click("startsearch");
            Assert.Equal("COM:1[Even] || Address:0[00h] || Baud Rate:9600 || Checksum:Disable\n" +
                "COM:1[Even] || Address:0[00h] || Baud Rate:9600 || Checksum:Enable\n", tries);
            Assert.Equal(new string[] { "7017|4[4h]|9600|Disable|Even|Remote I/O|[DCON]8-channel analog input|" }, Rows());
        }
        [Fact]
        public void CommandLineShowsTheReplies()
        {
            Start();
            string log = null;
            WhenShown("frmTerminal", f =>
            {
                TextBox cmd = Find<TextBox>(f, "txtCmd");
                cmd.Text = "$01M";
                f.AcceptButton.PerformClick();
                // The first $01M gets a reply; after index 7 is chosen the same command gets none,
                // and index 3 brings back a reply to $01Q.
                Find<ComboBox>(f, "cbBaudrate").SelectedIndex = 7;
                f.AcceptButton.PerformClick();
                Find<ComboBox>(f, "cbBaudrate").SelectedIndex = 3;
                cmd.Text = "$01Q";
                f.AcceptButton.PerformClick();
                log = Find<TextBox>(f, "txtLog").Text;
                f.Close();
            });
            Click("terminal");
            Assert.Equal("> $01M\r\n!017017\r\n> $01M\r\n(no reply)\r\n> $01Q\r\n?01\r\n", log);
        }
        [Fact]
        public void ToolbarOpensTheLoadedScreens()
        {
            Start();
            string[] tags = { "remoteconfig", "backplaneconfig", "ru_offline", "logger" };
            // Tags and screen types pair by position; each handler is set up before its click
            // because every screen is modal.
            string[] screens = { "RemoteConfig", "Auto_Config", "frm87Pn", "Logger" };
            string shown = "";
            for (int i = 0; i < tags.Length; i++)
            {
                WhenShown(screens[i], f => { shown += f.GetType().Name + " "; f.Close(); });
                Click(tags[i]);
            }
            Assert.Equal("RemoteConfig Auto_Config frm87Pn Logger ", shown);
        }
        [Fact]
        public void ModuleScreenSetsTheAddressInTheList()
        {
            Start();
            Click("startsearch");
            // The IOConfig screen opens when the first row is selected below; it sets the address
            // to 9 and closes.
            WhenShown("IOConfig", f =>
            {
                Find<NumericUpDown>(f, "numAddress").Value = 9;
                Find<Button>(f, "btnSet").PerformClick();
                f.Close();
            });
            try
            {
                Get<ListView>("lstV").Items[0].Selected = true;
                // The window updates the selected row in place and writes the address with two hex
                // digits, 9[09h], while a new search writes 9[9h].
                Assert.Equal("7017|9[09h]|9600|Disable|N81|Remote I/O|[DCON]8-channel analog input|", Rows()[0]);
                Assert.Equal("", Get<StatusBar>("statusBar").Text);

                Click("startsearch");
                // After the second search the same module is the second row.
                Assert.Equal("7017|9[9h]|9600|Disable|N81|Remote I/O|[DCON]8-channel analog input|", Rows()[1]);
            }
            finally
            {
                // Runs even when an assertion fails, so later tests find the module at address 1
                // again: %09 followed by 01 moves it from 9 back to 1, keeping 000600.
                IOAPI.uart_Open(1, 9600, 8, 0, 1);
                IOAPI.SendCmd(1, "%0901000600", false);
            }
        }
        [Fact]
        public void ModuleScreenThatCannotLoadIsReported()
        {
            Start();
            Click("startsearch");
            string error = null;
            EventCenter.ExceptionEvent += (source, msg) => error = msg;
            WhenShown("MessageBoxForm", f => f.Close());
            // An assembly once loaded stays loaded, so this removes one that no other test loads.
            string dll = Path.Combine(Platform.GetAppPath(), "system", "ioLib", "UI_RU.dll");
            // Row 3 is the RU-87P4 at address 5 in the COM1 search, whose screen this DLL
            // provides.
            File.Move(dll, dll + ".off");
            try
            {
                Get<ListView>("lstV").Items[3].Selected = true;
            }
            finally
            {
                // Restored in finally, so the file is back even if selecting the row throws.
                File.Move(dll + ".off", dll);
            }
            // The expected message ends with a space after Failed.
            Assert.Equal("Load RU-87P4 UI Failed ", error);
        }
    }
}
