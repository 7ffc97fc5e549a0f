// Stand-in for the controller's platform library (PlatForm.dll). By default it is a PC: platform
// 0, no slots. The settings DCON_PLATFORM (platform number), DCON_PACNAME (the controller's name)
// and DCON_SLOTS (its slot count), read from the environment, make it a controller.
using System;

namespace LANNOTRA
{
    public class Platform
    {
        // The slot that ChangeToSlot selected last, -1 for none. The IOAPI stand-in reads it.
        public static int selectedSlot = -1;

        public static int GetPlatForm()
        {
            return Convert.ToInt32(Environment.GetEnvironmentVariable("DCON_PLATFORM") ?? "0");
        }
        public static int GetSlotCount()
        {
            return Convert.ToInt32(Environment.GetEnvironmentVariable("DCON_SLOTS") ?? "0");
        }
        public static string GetPacName()
        {
            return Environment.GetEnvironmentVariable("DCON_PACNAME") ?? "PC";
        }
        public static void ChangeToSlot(byte slot)
        {
            selectedSlot = slot;
        }
        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        }
        public static string GetVersion()
        {
            return typeof(Platform).Assembly.GetName().Version + " (stand-in)";
        }
    }
}
