/*
 * Builds a module's description from the name the module answers to $AAM, filling the description,
 * the module type and the configuration screen from a built-in table. Utility.Try fills the
 * expansion unit fields afterwards.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// One module's description, looked up by the name the module answers with.
    /// </summary>
    public class IOModule
    {
        public string ID, Aliases, ioDescr = "", moduleDLL = "0";
        public int moduleType = 1, slotCount;
        public bool ru87K, remote8K, autoConfig;
        /// <summary>
        /// Stays empty unless Utility.Try reads an expansion unit's $AAS table; ru87K, autoConfig
        /// and slotCount are set there too.
        /// </summary>
        public byte[] slotStatus = new byte[0];

        // Name, description, module type (0: no serial settings) and the configuration screen
        // in system\ioLib ("0": none).
        static string[,] modules = {
            { "7017", "8-channel analog input", "1", "UI_7K" },
            { "7060", "4-channel relay output, 4-channel digital input", "1", "0" },
            { "87017", "8-channel analog input", "1", "UI_87K" },
            { "87057", "16-channel digital output", "1", "UI_87K" },
            { "8017", "8-channel analog input", "0", "UI_8K" },
            { "RU-87P4", "4-slot expansion unit", "1", "UI_RU" },
            { "RU-87P8", "8-slot expansion unit", "1", "UI_RU" },
            { "XV107", "8-channel digital input, 8-channel digital output", "1", "UI_87K" },
        };

        /// <summary>
        /// Matching is exact and case-sensitive. For an unknown name, ID and Aliases still hold the
        /// name, ioDescr is "", moduleType 1 and moduleDLL "0". "87017" gives an analog input with
        /// UI_87K. The loop does not stop at a match, so with a repeated name the last row would
        /// win.
        /// </summary>
        public static IOModule GetModule(string name)
        {
            IOModule m = new IOModule();
            m.ID = m.Aliases = name;
            for (int i = 0; i < modules.GetLength(0); i++)
            {
                if (modules[i, 0] == name)
                {
                    m.ioDescr = modules[i, 1];
                    m.moduleType = Convert.ToInt32(modules[i, 2]);
                    m.moduleDLL = modules[i, 3];
                }
            }
            return m;
        }
        public static string GetVersion()
        {
            return typeof(IOModule).Assembly.GetName().Version.ToString();
        }
    }
}
