namespace LANNOTRA
{
    /// <summary>
    /// One found module and the settings it answered at.
    /// </summary>
    public class CIO
    {
        public short usePort;
        public byte netAddress;
        public int slotLocate = -1;     // -1 when the module is not in a slot
        public int useBaudrate;         // index into Var.BaudRateSelection
        public byte useChecksum;        // 0 disabled, 1 enabled
        public byte useDataBit = 8;
        public byte useParity;          // 0 none, 1 odd, 2 even
        public byte useStopBit = 1;
        public Var.PARITYINDEX parityIndex;
        public byte useProtocol;        // index into Var.protocolStr
        public IOModule module;

        public CIO Clone()
        {
            return (CIO)MemberwiseClone();
        }
    }
}
