/*
 * Defines two marshalable records: one describes a stored file, the other tracks a transfer's
 * progress. Their strings cross as BSTRs, and fields keep declaration order with 4-byte packing.
 */
namespace GTVoIPLib
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct FileInfo
    {
        public int nFileID;
        [MarshalAs(UnmanagedType.BStr)]
        public string szFileName;
        public int nFileSize;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct FileTransfer
    {
        public int nTransferID;
        public int nChannelID;
        [MarshalAs(UnmanagedType.BStr)]
        public string szLocalFilePath;
        [MarshalAs(UnmanagedType.BStr)]
        public string szRemoteFileName;
        public int nFileSize;
        public int nTransferred;
        public short bInbound;
    }
}
