namespace LANNOTRA
{
    public class Var
    {
        public enum PARITYINDEX { N81, N82, Even, Odd }

        // CIO.useBaudrate is an index into this table.
        public static int[] BaudRateSelection = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        public static string[] checksumStr = { "Disable", "Enable" };
        public static string[] parityS = { "N81", "N82", "Even", "Odd" };
        public static string[] protocolStr = { "DCON" };
    }
}
