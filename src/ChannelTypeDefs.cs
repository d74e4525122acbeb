/*
 * Defines a marshalable channel record, whose strings cross as BSTRs, and an enumeration of
 * channel type codes.
 */
namespace GTVoIPLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout with Pack=4 keeps fields in declaration order, aligned to at most four
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct Channel
    {
        public int nParentID;
        public int nChannelID;
        [MarshalAs(UnmanagedType.BStr)]
        public string szName;
        [MarshalAs(UnmanagedType.BStr)]
        public string szTopic;
        public short bPassword;
        public int nDiskQuota;
        public int nDiskUsage;
        [MarshalAs(UnmanagedType.BStr)]
        public string szOpPassword;
        public int nMaxUsers;
        public int nUserCount;
        public int nChannelType;
    }

    /// <summary>
    /// Each nonzero value is a distinct power of two.
    /// </summary>
    public enum ChannelType
    {
        CHANNEL_DEFAULT = 0,
        CHANNEL_STATIC = 1,
        CHANNEL_SOLO_TRANSMIT = 2,
        CHANNEL_ECHO = 4
    }
}
