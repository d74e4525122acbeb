/*
 * Declares a sequential, 4-byte-packed structure of four integer gain settings for interop
 * marshalling.
 */
namespace GTVoIPLib
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct AGC
    {
        public int nGainLevel;
        public int nMaxIncrement;
        public int nMaxDecrement;
        public int nMaxGain;
    }
}
