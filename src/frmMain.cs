/*
 * Finds I/O modules on the backplane or on a serial port, lists them, and opens each module's
 * configuration screen from a loaded DLL. The constructor subscribes handlers to static
 * EventCenter events. Progress events update the status bar and progress bar, and each found
 * module adds one list row and one entry in IOList at the same index. Selecting or activating a
 * row uses that index to pick the CIO, opens its UART when it has one, and loads its DLL. The
 * searchFlag field gates the search handlers, and the activated field gates error pop-ups while
 * child screens are open.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using LANNOTRA;

namespace DCON_Utility
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Row index of the last selection change. OnUpdateAddress writes the new address into this
        /// row. It is static, so every instance shares it.
        /// </summary>
        static int configIndex = 0;
        /// <summary>
        /// COM port opened by a serial search and closed by StopSearch and the row handlers. It is
        /// copied from sOption.portNumber in StartSearch and ShowSearchOption.
        /// </summary>
        short port;
        /// <summary>
        /// activated controls whether OnExceptionMessage shows anything. searchFlag makes the
        /// search handlers ignore events after StopSearch has run.
        /// </summary>
        bool activated = false, searchFlag = false;
        /// <summary>
        /// Holds CIO objects in the same order as the rows of lstV. Both are cleared together in
        /// StartSearch and filled together in OnSearchEvent, so a row index can be used directly as
        /// a list index.
        /// </summary>
        ArrayList IOList = new ArrayList();

        /// <summary>
        /// Cursor captured at construction. It is put back after a module screen fails to load or a
        /// child screen reports activation.
        /// </summary>
        private Cursor current = Cursor.Current;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Window title built in the constructor from the executing assembly's version and applied
        /// in frmMain_Load.
        /// </summary>
        static string VerStr = string.Empty;
        /// <summary>
        /// InitializeComponent runs before the EventCenter subscriptions, so the handlers, which
        /// touch lstV, pBar and statusBar, always find the controls created.
        /// </summary>
        public frmMain()
        {
            System.Reflection.AssemblyName assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            assemName = assemblyName.Name;
            assemVer = assemblyName.Version.ToString();

            InitializeComponent();
            Utility.Init();
            VerStr = "DCON Utility Pro CE V " + assemVer;

            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearchChangeEvent);
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnSearchEvent);
            EventCenter.updateAddressEvent += new EventCenter.ChangeAddressHandler(OnUpdateAddress);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.FormActivatedEvent += new EventCenter.FormActivatedHandler(OnFormActivated);
        }
        /// <summary>
        /// Shows a pop-up only while activated is true. The first argument becomes the message body
        /// and the second the caption. The 10-second Sleep then blocks the thread that raised the
        /// event.
        /// </summary>
        void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
                System.Threading.Thread.Sleep(10000);
            }
        }
        /// <summary>
        /// Turns pop-ups back on, reloads the address fields, restores the saved cursor and clears
        /// the status text. The id and handle arguments are not read.
        /// </summary>
        void OnFormActivated(string id, IntPtr handle)
        {
            activated = true;

            ShowSearchOption();

            Cursor.Current = current;
            statusBar.Text = "";
            Application.DoEvents();
        }
        void OnUpdateAddress(byte aa)
        {
            // Writes into the Address column (sub-item 1) of the row remembered in configIndex.
            // For example, aa = 16 gives "16[10h]".
            lstV.Items[configIndex].SubItems[1].Text = aa.ToString() + String.Format("[{0:X2}h]", aa);
        }
        /// <summary>
        /// Builds one status line for each probe the search reports, but only while searchFlag is
        /// set.
        /// </summary>
        void OnSearchChangeEvent(CIO io)
        {
            if (searchFlag)
            {
                int iParitySelect = 0;

                // The first parity flag that is true wins. If none is set, the index stays 0,
                // which matches the N81 case.
                if (Utility.sOption.useN81) iParitySelect = 0;
                else if (Utility.sOption.useN82) iParitySelect = 1;
                else if (Utility.sOption.useEven) iParitySelect = 2;
                else if (Utility.sOption.useOdd) iParitySelect = 3;

                // For example, port 3 with useEven gives "COM:3[" plus parityS[2] plus "]".
                string str = "COM:" + Utility.sOption.portNumber + "[" + Var.parityS[iParitySelect] + "]";

                // A slot scan uses a scale of 8 and an address scan a scale of 256. The +1 makes
                // the bar full at the last item, for example slot 7 gives 8 of 8.
                if (io.slotLocate >= 0)
                {
                    pBar.Maximum = 8;
                    str += " || Slot:" + io.slotLocate.ToString() + String.Format("[{0:X2}h]", io.slotLocate);
                    pBar.Value = io.slotLocate + 1;
                }
                else
                {
                    // An address probe counts 0 to 255 on a scale of 256. For example, netAddress
                    // 255 sets Value 256, which fills the bar.
                    pBar.Maximum = 256;
                    pBar.Value = io.netAddress + 1;
                    str += " || Address:" + io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress);
                }

                // useBaudrate indexes Var.BaudRateSelection and useChecksum indexes
                // Var.checksumStr. Both must be valid indexes for those arrays.
                str += " || Baud Rate:" + Var.BaudRateSelection[io.useBaudrate].ToString();
                str += " || Checksum:" + Var.checksumStr[io.useChecksum];
                statusBar.Text = str;
                // Pumps pending window messages so the new text and bar value are painted before
                // the handler returns.
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Appends one row whose seven cells follow the column order ID, Address, Baud Rate,
        /// Checksum, Format, Status, Description. Rows for the backplane port and rows for other
        /// ports use different naming and status rules.
        /// </summary>
        void OnSearchEvent(CIO io)
        {
            if (searchFlag)
            {
                // backplanePort is chosen per platform in frmMain_Load.
                if (io.usePort == backplanePort) //Slot callback
                {
                    // The count is read before Add, so i is the index of the row about to be
                    // added.
                    int i = lstV.Items.Count;
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = io.module.ID;
                    lstV.Items.Add(lvi);
                    ListViewItem.ListViewSubItem lvs = new ListViewItem.ListViewSubItem();
                    // slotLocate -1 means the module is not in a slot. Otherwise the cell reads
                    // "Slot3". The address uses hex without padding, so 10 gives "10[Ah]".
                    if (io.slotLocate != -1)
                        lvs.Text = String.Format("Slot{0}", io.slotLocate);
                    else
                        lvs.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                    lstV.Items[i].SubItems.Add(lvs);

                    // Modules of type 0 show dashes in the three serial columns. Other types show
                    // their own baud rate, checksum and format.
                    if (io.module.moduleType == 0)
                    {
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-"; 
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-";
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-";
                        lstV.Items[i].SubItems.Add(lvs);
                    }
                    //87K 
                    else
                    {
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = Var.BaudRateSelection[io.useBaudrate].ToString();
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = Var.checksumStr[io.useChecksum];
                        lstV.Items[i].SubItems.Add(lvs);

                        lvs = new ListViewItem.ListViewSubItem();
                        // Parity code 0 with one stop bit shows N81 and with any other stop bit
                        // shows N82. Code 1 shows Odd and code 2 shows Even.
                        if (io.useParity == 0)
                        {
                            if (io.useStopBit == 1)
                            {
                                lvs.Text = Var.parityS[(int)Var.PARITYINDEX.N81];
                                lstV.Items[i].SubItems.Add(lvs);
                            }
                            else
                            {
                                lvs.Text = Var.parityS[(int)Var.PARITYINDEX.N82];
                                lstV.Items[i].SubItems.Add(lvs);
                            }
                        }
                        else if (io.useParity == 1)
                        {
                            lvs.Text = Var.parityS[(int)Var.PARITYINDEX.Odd];
                            lstV.Items[i].SubItems.Add(lvs);
                        }
                        else if (io.useParity == 2)
                        {
                            lvs.Text = Var.parityS[(int)Var.PARITYINDEX.Even];
                            lstV.Items[i].SubItems.Add(lvs);
                        }
                    }
                    lvs = new ListViewItem.ListViewSubItem();
                    // Backplane rows always leave Status empty.
                    lvs.Text = "";           //Status
                    lstV.Items[i].SubItems.Add(lvs);

                    lvs = new ListViewItem.ListViewSubItem();
                    // Assumes the ID has at least two characters. IDs starting with 80 or 81 get
                    // "[8KIO]" and 90 gets "[9KIO]". Any other ID gets its protocol name from
                    // Var.protocolStr.
                    if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                        lvs.Text = "[8KIO]" + io.module.ioDescr;
                    else if (io.module.ID.Substring(0, 2) == "90")
                        lvs.Text = "[9KIO]" + io.module.ioDescr;
                    else
                        lvs.Text = "[" + Var.protocolStr[io.useProtocol] + "]" + io.module.ioDescr;
                    lstV.Items[i].SubItems.Add(lvs);
                }
                else
                {
                    int i = lstV.Items.Count;
                    ListViewItem lvi = new ListViewItem();

                    // Modules attached to a remote unit are indented with " -". Only a remote8K
                    // module of type 1 that is not ru87K gets the "(87K)" suffix. For example,
                    // alias "M" gives " -M(87K)".
                    if (io.module.ru87K || io.module.remote8K)
                    {
                        if ((io.module.ru87K) || (io.module.remote8K && io.module.moduleType != 1))
                            lvi.Text = " -" + io.module.Aliases;
                        else
                            lvi.Text = " -" + io.module.Aliases + "(87K)";
                    }
                    else
                        lvi.Text = io.module.Aliases;
                    lstV.Items.Add(lvi);
                    ListViewItem.ListViewSubItem lvs = new ListViewItem.ListViewSubItem();
                    // An ru87K module in a slot still shows its network address. Other modules in
                    // a slot show "SlotN".
                    if (io.slotLocate != -1)
                    {
                        if (io.module.ru87K)
                            lvs.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                        else
                            lvs.Text = String.Format("Slot{0}", io.slotLocate);
                    }
                    else
                        lvs.Text = String.Format("{0}[{1:X}h]", io.netAddress, io.netAddress);
                    lstV.Items[i].SubItems.Add(lvs);

                    if (io.module.moduleType == 0)
                    {
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-"; 
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-";
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = "-";
                        lstV.Items[i].SubItems.Add(lvs);
                    }
                    //87K 
                    else
                    {
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = Var.BaudRateSelection[io.useBaudrate].ToString();
                        lstV.Items[i].SubItems.Add(lvs);
                        lvs = new ListViewItem.ListViewSubItem();
                        lvs.Text = Var.checksumStr[io.useChecksum];
                        lstV.Items[i].SubItems.Add(lvs);

                        lvs = new ListViewItem.ListViewSubItem();
                        // Remote rows take the format straight from io.parityIndex instead of
                        // decoding the parity and stop-bit codes.
                        lvs.Text = Var.parityS[(int)io.parityIndex];
                        lstV.Items[i].SubItems.Add(lvs);
                    }
                    lvs = new ListViewItem.ListViewSubItem();
                    // Status choice in order: ru87K shows "87PN Slot N". An ID containing RU or
                    // USB shows its auto-config state plus one mark per slot. An ID containing ET
                    // does the same with the state fixed. Any other module in a slot shows "Slot
                    // I/O", and all the rest show "Remote I/O".
                    if (io.module.ru87K)
                        lvs.Text = "87PN Slot " + io.slotLocate.ToString();
                    else if (io.module.ID.IndexOf("RU") >= 0 || io.module.ID.IndexOf("USB") >= 0)
                    {
                        string status = String.Empty;
                        
                        if (io.module.autoConfig) status = "Auto Config. Enable[";
                        else status = "Auto Config. Disable[";

                            // A slot status of 0 or 0x80 prints O and any other value prints X.
                            // The last slot closes the bracket. For example, three slots with
                            // statuses 0, 5 and 0x80 give "[O,X,O]".
                            for (int s = 0; s < io.module.slotCount; s++)
                            {
                                if (io.module.slotStatus[s] == 0 || io.module.slotStatus[s] == 0x80)
                                {
                                    if (s == (io.module.slotCount - 1))
                                        status += "O]";
                                    else
                                        status += "O,";
                                }
                                else
                                {
                                    if (s == (io.module.slotCount - 1))
                                        status += "X]";
                                    else
                                        status += "X,";
                                }
                            }
                            lvs.Text = status;
                    }
                    else if (io.module.ID.IndexOf("ET") >= 0)
                    {
                        // This branch does not read autoConfig and always prints the Enable
                        // prefix.
                        string status = "Auto Config. Enable[";

                        for (int s = 0; s < io.module.slotCount; s++)
                        {
                            if (io.module.slotStatus[s] == 0 || io.module.slotStatus[s] == 0x80)
                            {
                                if (s == (io.module.slotCount - 1))
                                    status += "O]";
                                else
                                    status += "O,";
                            }
                            else
                            {
                                if (s == (io.module.slotCount - 1))
                                    status += "X]";
                                else
                                    status += "X,";
                            }
                        }
                        lvs.Text = status;
                    }
                    else if (io.slotLocate != -1)
                        lvs.Text = "Slot I/O";
                    else
                        lvs.Text = "Remote I/O";
                    lstV.Items[i].SubItems.Add(lvs);

                    lvs = new ListViewItem.ListViewSubItem();
                    // This branch has no 90 case, so an ID starting with 90 gets its protocol
                    // label here.
                    if (io.module.ID.Substring(0, 2) == "80" || io.module.ID.Substring(0, 2) == "81")
                        lvs.Text = "[8KIO]" + io.module.ioDescr;
                    else
                        lvs.Text = "[" + Var.protocolStr[io.useProtocol] + "]" + io.module.ioDescr;
                    lstV.Items[i].SubItems.Add(lvs);
                }
                // Added after the row so that IOList index i and lstV row i describe the same
                // module.
                IOList.Add(io);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Loads the Logger type from UI_Logger.dll in the application's system\ioLib folder, using
        /// the namespace "LANNOTRA".
        /// </summary>
        void showLogger()
        {
            // activated stays false while the loaded screen runs, so exception pop-ups from the
            // event center are suppressed until it returns or fails to load.
            activated = false;
            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\UI_Logger.dll",
                        "LANNOTRA", "Logger");
            }
            catch (Exception e)
            {
                // Set back to true before Raise so that the load error is actually shown.
                activated = true;
                EventCenter.Raise(e.Message, "Can not load Logger.dll");
            }
            activated = true;
        }
        /// <summary>
        /// Opens the COM option dialog modally and disposes it afterwards. The new port is copied
        /// into the port field only when ShowSearchOption runs again, for example on the next
        /// Activated event.
        /// </summary>
        void showCOMOption()
        {
            try
            {
                ComportOption cmpOption = new ComportOption();
                cmpOption.ShowDialog();
                cmpOption.Dispose();
            }
            catch (Exception e)
            {
                EventCenter.Raise(e.Message, "Open Comport search option form exception");
            }
        }
        /// <summary>
        /// Opens the terminal screen modally. Error pop-ups are off while it is open.
        /// </summary>
        void showTool()
        {
            activated = false;

            frmTerminal tf = new frmTerminal();
            tf.ShowDialog();
            tf.Dispose();

            activated = true;
        }
        /// <summary>
        /// Shows four lines, each giving one library's version after a tab.
        /// </summary>
        void showAbout()
        {
            string strVer = string.Empty;

            strVer += "PlatForm.dll Version :\t" + LANNOTRA.Platform.GetVersion() + "\n";
            strVer += "IOModule.dll Version :\t" + LANNOTRA.IOModule.GetVersion() + "\n";
            strVer += "CommIO.dll Version :\t" + LANNOTRA.IOAPI.GetVersion() + "\n";
            strVer += "Utility.dll Version :\t" + Utility.GetVersion();

            MessageBox.Show(strVer, "Related DLL Version");
        }
        /// <summary>
        /// Loads the Auto_Config type from UI_AutoConfig.dll in the same way as showLogger, with
        /// pop-ups off while it runs.
        /// </summary>
        void ShowAutoConfig()
        {
            activated = false;
            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\UI_AutoConfig.dll",
                        "LANNOTRA", "Auto_Config");
            }
            catch (Exception e)
            {
                activated = true;
                EventCenter.Raise(e.Message, "Can not load UI_AutoConfig.dll");
            }
            activated = true;
        }
        /// <summary>
        /// The Tag strings set in the form designer select the action, so changing a Tag means
        /// changing its case label here.
        /// </summary>
        void searchBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Every button first stops any running search and closes the port. Start Search
            // therefore restarts from scratch, and the Stop case only repeats this step.
            StopSearch();

            switch (e.Button.Tag.ToString())
            {
                case "comport":
                    showCOMOption();
                    break;
                case "startsearch":
                    // Convert.ToInt16 on the address fields throws FormatException for text like
                    // "abc" and OverflowException for values like "40000", which is above 32767.
                    // Both are reported as one message.
                    try
                    {
                        StartSearch();
                    }
                    catch (FormatException exp)
                    {
                        EventCenter.Raise(exp.Message, "Invalid start or end address");
                    }
                    catch (OverflowException exp)
                    {
                        EventCenter.Raise(exp.Message, "Invalid start or end address");
                    }
                    break;
                case "stopsearch":
                    StopSearch();
                    break;
                case "terminal":
                    showTool();
                    break;
                case "remoteconfig":
                    ShowRemoteConfig();
                    break;
                case "backplaneconfig":
                    ShowAutoConfig();
                    break;
                case "ru_offline":
                    ShowOffline();
                    break;
                case "logger":
                    showLogger();
                    break;
                case "about":		//about
                    showAbout();
                    break;
            }
        }
        /// <summary>
        /// Opens the 87PN offline configuration screen modally, with pop-ups off until it closes.
        /// </summary>
        void ShowOffline()
        {
            activated = false;
            
            LANNOTRA.frm87Pn RU_offline = new LANNOTRA.frm87Pn();
            RU_offline.ShowDialog();
            RU_offline.Dispose();

            activated = true;
        }
        /// <summary>
        /// Clearing searchFlag makes both search handlers ignore later events. This runs on every
        /// toolbar click and when the form closes.
        /// </summary>
        void StopSearch()
        {
            pBar.Value = 0;
            searchFlag = false;
            Utility.CloseCom(this.port);
        }

        /// <summary>
        /// searchFlag is set first so that events raised during the search are handled. The
        /// backplane is port 0 on platforms 1 and 5 and port 1 on platforms 2 to 4. A backplane
        /// search skips the address fields, the saved options and OpenCom. Any other platform
        /// always runs a serial search.
        /// </summary>
        void StartSearch()
        {
            searchFlag = true;
            if (Utility.OSPlatform == 1)	//87n
            {
                if (Utility.sOption.portNumber == 0) //Com 0 is backplane
                {
                    IOList.Clear();
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //Save to search option to file
                    
                    Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                    // Both fields are parsed before the lists are cleared, so a bad number leaves
                    // the previous results in place.
                    Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                    Document.SaveSearchOption();
                    port = Utility.sOption.portNumber;
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(this.port);
                    Utility.SearchRU();
                }
            }
            else if (Utility.OSPlatform == 2)	//WinCE 4
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    IOList.Clear();
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //Save to search option to file
                    
                    Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                    Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                    Document.SaveSearchOption();
                    port = Utility.sOption.portNumber;
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(this.port);
                    Utility.SearchRU();
                }
            }
            else if (Utility.OSPlatform == 3)	//WES 2006
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    IOList.Clear();
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //Save to search option to file
                    
                    Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                    Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                    Document.SaveSearchOption();
                    port = Utility.sOption.portNumber;
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(this.port);
                    Utility.SearchRU();
                }
            }
            else if (Utility.OSPlatform == 4)	//WES 7
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    IOList.Clear();
                    ClearLstV();
                    Utility.SearchBackPlane();
                }
                else
                {
                    //Save to search option to file
                    
                    Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                    Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                    Document.SaveSearchOption();
                    port = Utility.sOption.portNumber;
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(this.port);
                    Utility.SearchRU();
                }
            }
            else if (Utility.OSPlatform == 5) //Compact 7
            {
                if (Utility.sOption.portNumber == 0) //Com 0 is backplane
                {
                    IOList.Clear();
                    ClearLstV();
                    // On platform 5, a PAC name containing WP5231 uses SearchXVBoard. Every other
                    // name uses SearchBackPlane.
                    if (Utility.PacName.IndexOf("WP5231") >= 0) //XV board, sometimes will ocure some error.
                        //for XV board only.
                        Utility.SearchXVBoard();
                    else if (Utility.PacName.IndexOf("WP9000") >= 0) //PAC
                        Utility.SearchBackPlane();
                    else //XP or others
                        Utility.SearchBackPlane();
                }
                else
                {
                    //Save to search option to file
                    
                    Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                    Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                    Document.SaveSearchOption();
                    port = Utility.sOption.portNumber;
                    IOList.Clear();
                    ClearLstV();
                    Utility.OpenCom(this.port);
                    Utility.SearchRU();
                }
            }
            else
            {
                //Save to search option to file
                
                Utility.sOption.startAddress = Convert.ToInt16(txtStart.Text);
                Utility.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
                Document.SaveSearchOption();
                port = Utility.sOption.portNumber;
                IOList.Clear();
                ClearLstV();
                Utility.OpenCom(this.port);
                Utility.SearchRU();
            }
            // The bar is set to zero once the search call returns.
            pBar.Value = 0;
        }
        void ClearLstV()
        {
            lstV.Items.Clear();
        }
        /// <summary>
        /// Opens the configuration screen for the selected row. It closes the search port, checks
        /// the module, then loads the module's DLL from the ioLib folder.
        /// </summary>
        void lstV_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            ListView.SelectedIndexCollection sic = lv.SelectedIndices;
            if (sic.Count > 0)
            {
                pBar.Value = 0;
                Utility.CloseCom(this.port);
                int i = sic[0];
                // Stored before the range check so that OnUpdateAddress targets this row.
                configIndex = i;
                if (i >= 0 && i < IOList.Count)
                {
                    LANNOTRA.CIO io = (LANNOTRA.CIO)IOList[i];
                    // A module whose ID contains "87P" is refused while auto config is off.
                    if (io.module.ID.IndexOf("87P") >= 0 && (!io.module.autoConfig)) {
                        MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                        return;
                    }
                    statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();
                    Application.DoEvents();

                    try
                    {
                        //Set backplane,remote8K,ru87K baudrate
                        if (io.module.moduleType != 0)
                            IOAPI.uart_Open(io.usePort, Var.BaudRateSelection[io.useBaudrate],
                                    io.useDataBit, io.useParity, io.useStopBit);
                        else
                        {
                            // A moduleDLL of "0", an empty string or null all mean the module has
                            // no configuration screen.
                            if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                            {
                                MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                return;
                            }

                            // For example, a moduleDLL of "ABC" loads the application path plus
                            // "\system\ioLib\ABC.dll".
                            Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll",
                                io, false);
                            return;
                        }

                        // Only modules in local slots switch the slot. remote8K and ru87K modules
                        // skip this step.
                        if (io.slotLocate >= 0 && (!io.module.remote8K) && (!io.module.ru87K))
                        {
                            Platform.ChangeToSlot((byte)io.slotLocate);
                        }

                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                        {
                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                            IOAPI.uart_Close(io.usePort);
                            return;
                        }
                        Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll",
                                    io, false);
                        // The UART opened above is closed after LoadIO returns, or before the
                        // "unsupported" return above.
                        IOAPI.uart_Close(io.usePort);
                    }
                    catch (Exception exp)
                    {
                        // Restores the cursor, closes the search port and reports which module
                        // failed to load.
                        Cursor.Current = current;
                        Utility.CloseCom(this.port);
                        EventCenter.Raise(exp.Message, "Load " + io.module.ID + " UI Failed ");
                    }
                }
            }
        }
        /// <summary>
        /// Works the same way as lstV_SelectedIndexChanged, except that configIndex is not updated.
        /// Address updates still go to the row from the last selection change.
        /// </summary>
        void lstV_ItemActivate(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;
            ListView.SelectedIndexCollection sic = lv.SelectedIndices;
            if (sic.Count > 0)
            {
                Utility.CloseCom(this.port);
                pBar.Value = 0;

                int i = sic[0];
                if (i >= 0 && i < IOList.Count)
                {
                    LANNOTRA.CIO io = (LANNOTRA.CIO)IOList[i];
                    if (io.module.ID.IndexOf("87P") >= 0 && (!io.module.autoConfig)) {
                        MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                        return;
                    }
                    statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                    Cursor.Current = Cursors.WaitCursor;
                    Cursor.Show();
                    Application.DoEvents();
                    try
                    {
                        //Set back plane,remote8K,ru87K baudrate
                        if (io.module.moduleType != 0)
                        {
                            IOAPI.uart_Open(io.usePort, Var.BaudRateSelection[io.useBaudrate],
                                    io.useDataBit, io.useParity, io.useStopBit);
                        }
                        else
                        {
                            if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                            {
                                MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                return;
                            }
                            Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll",
                                io, false);
                            return;
                        }

                        if (io.slotLocate >= 0 && (!io.module.remote8K) && (!io.module.ru87K))
                        {
                            Platform.ChangeToSlot((byte)io.slotLocate);
                        }

                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                        {
                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                            IOAPI.uart_Close(io.usePort);
                            return;
                        }

                        Utility.LoadIO(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\" + io.module.moduleDLL + ".dll",
                                    io, false);
                        IOAPI.uart_Close(io.usePort);
                    }
                    catch (Exception exp)
                    {
                        Cursor.Current = current;
                        Utility.CloseCom(this.port);
                        EventCenter.Raise(exp.Message, "Load " + io.module.ID + " UI Failed ");
                    }
                }
            }
        }
        /// <summary>
        /// Sets the title, fills the address fields, and picks the backplane port: 1 on platforms 2
        /// to 4, and 0 on platform 5 and everywhere else. Every branch of the GetPlatForm check
        /// sets the same title.
        /// </summary>
        void frmMain_Load(object sender, EventArgs e)
        {
            
            try
            {
                this.Text = VerStr;
                ShowSearchOption();
                pBar.Value = 0;

                if (Utility.OSPlatform == 1) //87n
                {
                    backplanePort = 0;
                }
                else if (Utility.OSPlatform == 2)	//wince4.x
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 3)	//WES2006
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 4)	//WES7
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 5) //compact 7
                {
                    if (Utility.PacName.IndexOf("WP9000") >= 0 ||
                        Utility.PacName.IndexOf("WP8000") >= 0)
                        backplanePort = 0;
                    else if (Utility.OSPlatform == 5 && Utility.PacName == "WP5231")
                    {
                        backplanePort = 0;        //XV Board search
                    }
                    else
                        backplanePort = 0;
                }
                else
                    backplanePort = 0;
                if (Platform.GetPlatForm() == 0)
                {
                    this.Text = VerStr;
                }
                else if (Platform.GetPlatForm() == 1 ||
                                Platform.GetPlatForm() == 2 ||
                                Platform.GetPlatForm() == 4 ||
                                Platform.GetPlatForm() == 5)
                {
                    this.Text = VerStr;
                }
                else
                    this.Text = VerStr;
            }
            catch (Exception exp)
            {
                // Unless activated is already true, OnExceptionMessage shows nothing for this
                // error.
                EventCenter.Raise(exp.Message, "Utility load search options");
            }            

        }
        /// <summary>
        /// Sizes the form to the primary screen, leaving room for the status bar plus 10 pixels.
        /// The list is 10 pixels narrower than the form and leaves 60 pixels below it. The bar sits
        /// directly on top of the status bar.
        /// </summary>
        void Init()
        {
            this.Height = Screen.PrimaryScreen.Bounds.Height - statusBar.Height-10;
            this.Width = Screen.PrimaryScreen.Bounds.Width;
            this.Location = new System.Drawing.Point(0, 0);
            lstV.Width = this.Width - 10;
            lstV.Height = this.Height - lstV.Top - 60;
            pBar.Width = lstV.Width;
            pBar.Top = statusBar.Top - pBar.Height;
        }
        /// <summary>
        /// Loads the RemoteConfig type from UI_Remote.dll, with pop-ups off while it runs.
        /// </summary>
        void ShowRemoteConfig()
        {
            activated = false;
            try
            {
                LANNOTRA.Utility.LoadDLL(LANNOTRA.Platform.GetAppPath() + "\\system\\ioLib\\UI_Remote.dll",
                        "LANNOTRA", "RemoteConfig");
            }
            catch (Exception e)
            {
                activated = true;
                EventCenter.Raise(e.Message, "Can not load UI_Remote.dll");
            }
            activated = true;
        }
        /// <summary>
        /// OnSearchEvent compares this port with io.usePort to choose the backplane row layout.
        /// </summary>
        short backplanePort;
        /// <summary>
        /// On the backplane port, the fields show a slot range. With 8 slots, platforms 1 and 5
        /// show 0 to 8 and platforms 2 to 4 show 1 to 9. The backplane branch leaves port
        /// unchanged. Other ports show the saved start and end addresses and copy the saved port.
        /// </summary>
        void ShowSearchOption()
        {
            if (Utility.OSPlatform == 1) //87n
            {
                if (Utility.sOption.portNumber == 0) //Com 0 is backplane
                {
                    txtStart.Text = "0";
                    txtEnd.Text = Platform.GetSlotCount().ToString();
                }
                else
                {
                    txtStart.Text = Utility.sOption.startAddress.ToString();
                    txtEnd.Text = Utility.sOption.endAddress.ToString();
                    port = Utility.sOption.portNumber;
                }
            }
            else if (Utility.OSPlatform == 2)	//WinCE 4
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    txtStart.Text = "1";
                    txtEnd.Text = (Platform.GetSlotCount() + 1).ToString();
                }
                else
                {
                    txtStart.Text = Utility.sOption.startAddress.ToString();
                    txtEnd.Text = Utility.sOption.endAddress.ToString();
                    port = Utility.sOption.portNumber;
                }
            }
            else if (Utility.OSPlatform == 3)	//WES 2006
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    txtStart.Text = "1";
                    txtEnd.Text = (Platform.GetSlotCount() + 1).ToString();
                }
                else
                {
                    txtStart.Text = Utility.sOption.startAddress.ToString();
                    txtEnd.Text = Utility.sOption.endAddress.ToString();
                    port = Utility.sOption.portNumber;
                }
            }
            else if (Utility.OSPlatform == 4)	//WES 7
            {
                if (Utility.sOption.portNumber == 1) //Com 1 is backplane
                {
                    txtStart.Text = "1";
                    txtEnd.Text = (Platform.GetSlotCount() + 1).ToString();
                }
                else
                {
                    txtStart.Text = Utility.sOption.startAddress.ToString();
                    txtEnd.Text = Utility.sOption.endAddress.ToString();
                    port = Utility.sOption.portNumber;
                }
            }
            else if (Utility.OSPlatform == 5) //compack 7
            {
                if (Utility.sOption.portNumber == 0) //Com 0 is backplane
                {
                    txtStart.Text = "0";
                    txtEnd.Text = (Platform.GetSlotCount()).ToString();
                }
                else
                {
                    txtStart.Text = Utility.sOption.startAddress.ToString();
                    txtEnd.Text = Utility.sOption.endAddress.ToString();
                    port = Utility.sOption.portNumber;
                }
            }
            else
            {
                txtStart.Text = Utility.sOption.startAddress.ToString();
                txtEnd.Text = Utility.sOption.endAddress.ToString();
                port = Utility.sOption.portNumber;
            }
        }
        /// <summary>
        /// Reloads the address fields on every activation, so a port picked in the COM dialog shows
        /// its range, then turns pop-ups back on.
        /// </summary>
        void frmMain_Activated(object sender, EventArgs e)
        {
            ShowSearchOption();
            activated = true;
        }

        void menuAbout_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stops the search and closes the port before the form goes away.
        /// </summary>
        void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StopSearch();
        }


    }
}
