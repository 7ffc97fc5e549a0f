using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class Utility
    {
        public static SearchOption sOption = new SearchOption();
        public static int OSPlatform;
        public static string PacName;

        static short searchPort;
        static bool searching;
        // Address of a module in an expansion unit's slot, and that slot.
        static Hashtable ruSlots = new Hashtable();

        public static void Init()
        {
            OSPlatform = Platform.GetPlatForm();
            PacName = Platform.GetPacName();
            Document.LoadSearchOption();
        }
        public static string GetVersion()
        {
            return typeof(Utility).Assembly.GetName().Version.ToString();
        }
        public static void OpenCom(short port)
        {
            searchPort = port;
            searching = true;
            ruSlots.Clear();
        }
        /// <summary>
        /// Ends a running search. The main window's port is not updated for a backplane search, so
        /// the search's own port is closed as well as the one handed in.
        /// </summary>
        public static void CloseCom(short port)
        {
            searching = false;
            IOAPI.uart_Close(port);
            IOAPI.uart_Close(searchPort);
        }
        public static void SearchRU()
        {
            foreach (CIO setting in Settings())
                for (int a = sOption.startAddress; a <= sOption.endAddress && searching; a++)
                    Try(setting, a, -1);
        }
        public static void SearchBackPlane()
        {
            OpenCom(sOption.portNumber);
            for (int slot = 0; slot < Platform.GetSlotCount(); slot++)
            {
                foreach (CIO setting in Settings())
                {
                    Platform.ChangeToSlot((byte)slot);
                    if (Try(setting, 0, slot))
                        break;
                }
            }
        }
        /// <summary>
        /// The XV board answers on the backplane port itself, without a slot switch.
        /// </summary>
        public static void SearchXVBoard()
        {
            OpenCom(sOption.portNumber);
            foreach (CIO setting in Settings())
                if (Try(setting, 0, -1))
                    break;
        }
        /// <summary>
        /// Opens the search port at each baud rate and checksum setting that sOption selects, in
        /// its format.
        /// </summary>
        static IEnumerable<CIO> Settings()
        {
            int f = sOption.FormatIndex();
            for (int b = 0; b < Var.BaudRateSelection.Length; b++)
            {
                for (byte c = 0; c < Var.checksumStr.Length; c++)
                {
                    if (searching && sOption.useBaudrate[b] && sOption.useChecksum[c])
                    {
                        CIO setting = new CIO();
                        setting.usePort = searchPort;
                        setting.useBaudrate = b;
                        setting.useChecksum = c;
                        setting.parityIndex = (Var.PARITYINDEX)f;
                        setting.useParity = Var.parityOfFormat[f];
                        setting.useStopBit = Var.stopBitOfFormat[f];
                        IOAPI.uart_Open(searchPort, Var.BaudRateSelection[b], setting.useDataBit, setting.useParity, setting.useStopBit);
                        yield return setting;
                    }
                }
            }
        }
        /// <summary>
        /// Reports the try, sends $AAM and reports the module that answers. True when one did.
        /// </summary>
        static bool Try(CIO setting, int address, int slot)
        {
            CIO io = setting.Clone();
            io.netAddress = (byte)address;
            io.slotLocate = slot;
            EventCenter.RaiseSearching(io);

            string aa = address.ToString("X2");
            string reply = IOAPI.SendCmd(searchPort, "$" + aa + "M", io.useChecksum == 1);
            if (reply == null || !reply.StartsWith("!" + aa))
                return false;
            io.module = IOModule.GetModule(reply.Substring(3));
            if (ruSlots.ContainsKey(address))
            {
                io.module.ru87K = true;
                io.slotLocate = (int)ruSlots[address];
            }
            if (io.module.ID.IndexOf("RU") >= 0 && io.module.ID.IndexOf("87P") >= 0)
            {
                // An expansion unit answers $AAS with !AA, 1 or 0 for auto configuration on or
                // off, then for each slot two hex digits of status and two of the address of the
                // module in that slot (FF for none).
                string table = IOAPI.SendCmd(searchPort, "$" + aa + "S", io.useChecksum == 1);
                if (table != null && table.StartsWith("!" + aa) && table.Length >= 4)
                {
                    io.module.autoConfig = table[3] == '1';
                    io.module.slotCount = (table.Length - 4) / 4;
                    io.module.slotStatus = new byte[io.module.slotCount];
                    for (int s = 0; s < io.module.slotCount; s++)
                    {
                        io.module.slotStatus[s] = Convert.ToByte(table.Substring(4 + s * 4, 2), 16);
                        int m = Convert.ToInt32(table.Substring(6 + s * 4, 2), 16);
                        if (m != 0xFF)
                            ruSlots[m] = s;
                    }
                }
            }
            EventCenter.RaiseFindIO(io);
            return true;
        }
        public static void LoadDLL(string path, string nameSpace, string className)
        {
            Form f = (Form)Assembly.LoadFrom(path).CreateInstance(nameSpace + "." + className);
            f.ShowDialog();
            f.Dispose();
        }
        /// <summary>
        /// Shows the configuration screen in the assembly at path, the form that is built from a
        /// CIO and a flag.
        /// </summary>
        public static void LoadIO(string path, CIO io, bool flag)
        {
            foreach (Type t in Assembly.LoadFrom(path).GetTypes())
            {
                if (t.GetConstructor(new Type[] { typeof(CIO), typeof(bool) }) != null)
                {
                    Form f = (Form)Activator.CreateInstance(t, io, flag);
                    f.Activated += delegate { EventCenter.RaiseFormActivated(f.Name, f.Handle); };
                    f.ShowDialog();
                    f.Dispose();
                    return;
                }
            }
            throw new TypeLoadException(path + " holds no configuration screen");
        }
    }
}
