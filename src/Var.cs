namespace LANNOTRA
{
    public class Var
    {
        public enum PARITYINDEX { N81, N82, Even, Odd }

        // CIO.useBaudrate is an index into this table.
        public static int[] BaudRateSelection = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        public static string[] checksumStr = { "Disable", "Enable" };
        public static string[] parityS = { "N81", "N82", "Even", "Odd" };
        // The UART's parity (0 none, 1 odd, 2 even) and stop bits for each format of parityS.
        public static byte[] parityOfFormat = { 0, 0, 2, 1 };
        public static byte[] stopBitOfFormat = { 1, 2, 1, 1 };
        public static string[] protocolStr = { "DCON" };
    }
}
