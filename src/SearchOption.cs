namespace LANNOTRA
{
    /// <summary>
    /// What a search tries. Document keeps it in a settings file in the application folder.
    /// </summary>
    public class SearchOption
    {
        public short portNumber = 1;
        public short startAddress = 0;
        public short endAddress = 255;
        public bool useN81 = true, useN82, useEven, useOdd;
        public bool[] useBaudrate = { false, false, false, true, false, false, false, true };  // as Var.BaudRateSelection
        public bool[] useChecksum = { true, false };                                          // as Var.checksumStr

        /// <summary>
        /// The format that a search takes: the first of N81, N82, Even and Odd that is set, N81
        /// when none is.
        /// </summary>
        public int FormatIndex()
        {
            return useN81 ? 0 : useN82 ? 1 : useEven ? 2 : useOdd ? 3 : 0;
        }
    }
}
