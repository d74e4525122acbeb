/*
 * Unit tests that pin down the unmanaged layout of the library's structs. Each test writes a
 * struct into fresh unmanaged memory and reads raw ints, shorts and string pointers back at set
 * byte offsets. It then checks that reading the block back gives an equal struct. Offsets are
 * written in terms of the pointer size, so the same expectations hold for 4- and 8-byte pointers.
 */
namespace GTVoIPLib
{
    using System;
    using System.Runtime.InteropServices;
    using Xunit;

    public class MarshalTests
    {
        /// <summary>
        /// Pointer width in bytes; each string field takes one pointer slot.
        /// </summary>
        static readonly int P = IntPtr.Size;

        /// <summary>
        /// Writes value to unmanaged memory and compares what readNative reads, in field order,
        /// with expected. It then reads the block back and checks it equals value. The copy is
        /// returned so callers can inspect fields.
        /// </summary>
        static T RoundTrip<T>(T value, Func<IntPtr, object[]> readNative, params object[] expected)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf<T>());
            Marshal.StructureToPtr(value, p, false);
            Assert.Equal(expected, readNative(p));
            T back = Marshal.PtrToStructure<T>(p);
            Assert.Equal(value, back);
            // Releases the string allocations before the block itself, as in the example.
            Marshal.DestroyStructure<T>(p);
            Marshal.FreeHGlobal(p);
            return back;
        }

        static int I(IntPtr p, int offset) => Marshal.ReadInt32(p, offset);

        /// <summary>
        /// Follows the pointer stored at offset and decodes it as a BSTR.
        /// </summary>
        static string S(IntPtr p, int offset) => Marshal.PtrToStringBSTR(Marshal.ReadIntPtr(p, offset));

        [Fact]
        public void Agc()
        {
            // Four 4-byte ints with no padding give 16 bytes.
            Assert.Equal(16, Marshal.SizeOf<AGC>());
            RoundTrip(new AGC { nGainLevel = 1, nMaxIncrement = 2, nMaxDecrement = 3, nMaxGain = 4 },
                p => new object[] { I(p, 0), I(p, 4), I(p, 8), I(p, 12) }, 1, 2, 3, 4);
        }

        [Fact]
        public void ChannelWithCombinedTypes()
        {
            // With P = 8, the strings sit at 8 and 16 and the short bPassword at 24. nDiskQuota
            // follows at 28, leaving two bytes of padding. The combined flags come out as 5.
            var kinds = (ChannelType)RoundTrip(new Channel
            {
                nParentID = 1, nChannelID = 2, szName = "Lobby", szTopic = "Chat", bPassword = -1, nDiskQuota = 3,
                nDiskUsage = 4, szOpPassword = "op", nMaxUsers = 5, nUserCount = 6,
                nChannelType = (int)(ChannelType.CHANNEL_STATIC | ChannelType.CHANNEL_ECHO)
            }, p => new object[]
            {
                I(p, 0), I(p, 4), S(p, 8), S(p, 8 + P), Marshal.ReadInt16(p, 8 + 2 * P), I(p, 12 + 2 * P),
                I(p, 16 + 2 * P), S(p, 20 + 2 * P), I(p, 20 + 3 * P), I(p, 24 + 3 * P), I(p, 28 + 3 * P)
            }, 1, 2, "Lobby", "Chat", (short)-1, 3, 4, "op", 5, 6, 5).nChannelType;
            // The flag bits survive the round trip.
            Assert.True(kinds.HasFlag(ChannelType.CHANNEL_STATIC) && kinds.HasFlag(ChannelType.CHANNEL_ECHO));
            Assert.False(kinds.HasFlag(ChannelType.CHANNEL_SOLO_TRANSMIT));
        }

        [Fact]
        public void FileInfo()
        {
            // The string pointer is read at offset 4 even when P is 8, so no padding is expected
            // before it.
            RoundTrip(new FileInfo { nFileID = 7, szFileName = "a.wav", nFileSize = 9 },
                p => new object[] { I(p, 0), S(p, 4), I(p, 4 + P) }, 7, "a.wav", 9);
        }

        [Fact]
        public void FileTransfer()
        {
            // With P = 8, the short bInbound is read at offset 32, right after the two ints at 24
            // and 28.
            RoundTrip(new FileTransfer
            {
                nTransferID = 1, nChannelID = 2, szLocalFilePath = "b.wav", szRemoteFileName = "a.wav",
                nFileSize = 9, nTransferred = 4, bInbound = -1
            }, p => new object[]
            {
                I(p, 0), I(p, 4), S(p, 8), S(p, 8 + P), I(p, 8 + 2 * P), I(p, 12 + 2 * P), Marshal.ReadInt16(p, 16 + 2 * P)
            }, 1, 2, "b.wav", "a.wav", 9, 4, (short)-1);
        }
    }
}
