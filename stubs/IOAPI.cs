// Stand-in for the serial library (CommIO.dll) and for the modules on its ports. Mono's SerialPort
// can't open a pseudo-terminal here, so the bus is simulated from modules.txt beside the program.
// A module answers only when its port is open at its baud rate and format and the command's
// checksum setting is its own; on a port with backplane slots only the module in the selected slot
// answers, and one in no slot only while no slot is selected.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace LANNOTRA
{
    public class IOAPI
    {
        class Module
        {
            public short port;
            public int address, slot, baud, format;
            public string name, slots;
            public bool checksum;
        }
        static List<Module> modules = new List<Module>();
        static Hashtable open = new Hashtable();    // port -> { baud rate, format index }

        static IOAPI()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(Platform.GetAppPath(), "modules.txt")))
            {
                string[] t = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (t.Length < 7 || t[0].StartsWith("#"))
                    continue;
                Module m = new Module();
                m.port = Convert.ToInt16(t[0]);
                m.address = Convert.ToInt32(t[1]);
                m.slot = t[2] == "-" ? -1 : Convert.ToInt32(t[2]);
                m.name = t[3];
                m.baud = Convert.ToInt32(t[4]);
                m.format = Array.IndexOf(Var.parityS, t[5]);
                m.checksum = t[6] == "1";
                if (t.Length > 7)
                    m.slots = String.Join("", t, 7, t.Length - 7).Replace(":", "");
                modules.Add(m);
            }
        }
        public static void uart_Open(short port, int baudRate, byte dataBits, byte parity, byte stopBits)
        {
            open[port] = new int[] { baudRate, parity == 0 ? stopBits - 1 : 4 - parity };
        }
        public static void uart_Close(short port)
        {
            open.Remove(port);
        }
        public static string GetVersion()
        {
            return typeof(IOAPI).Assembly.GetName().Version + " (stand-in)";
        }
        /// <summary>
        /// Sends a command on an open port and returns the reply, null when none comes in time.
        /// </summary>
        public static string SendCmd(short port, string cmd, bool checksum)
        {
            int[] uart = (int[])open[port];
            if (uart == null || cmd.Length < 3)
                return null;
            string aa = cmd.Substring(1, 2);
            bool slotted = modules.Exists(x => x.port == port && x.slot >= 0);
            foreach (Module m in modules)
            {
                if (m.port != port || m.baud != uart[0] || m.format != uart[1] || m.checksum != checksum ||
                    aa != m.address.ToString("X2") || (slotted && m.slot != Platform.selectedSlot))
                    continue;
                string c = cmd.Substring(3);
                if (cmd[0] == '$' && c == "M")
                    return "!" + aa + m.name;
                // !AATTCCFF: CC holds the baud rate code (3 for 1200 to 10 for 115200) and the
                // format index in its two high bits, FF the checksum in bit 6.
                if (cmd[0] == '$' && c == "2")
                    return "!" + aa + "00" + (m.format << 6 | Array.IndexOf(Var.BaudRateSelection, m.baud) + 3).ToString("X2") +
                        (m.checksum ? "40" : "00");
                if (cmd[0] == '$' && c == "S" && m.slots != null)
                    return "!" + aa + m.slots;
                // %AANNTTCCFF takes the new address, baud rate and format.
                if (cmd[0] == '%' && c.Length == 8)
                {
                    try
                    {
                        int cc = Convert.ToInt32(c.Substring(4, 2), 16);
                        m.baud = Var.BaudRateSelection[(cc & 0x3F) - 3];
                        m.format = cc >> 6;
                        m.address = Convert.ToInt32(c.Substring(0, 2), 16);
                        return "!" + c.Substring(0, 2);
                    }
                    catch (Exception)
                    {
                    }
                }
                return "?" + aa;
            }
            // No module answered: the reply times out.
            System.Threading.Thread.Sleep(10);
            return null;
        }
    }
}
