/*
 * Builds a Channel and a FileTransfer, copies each into unmanaged memory the way a native call
 * would receive it, reads it back and prints every public field of the copy.
 */
#:project ../src/GTVoIPLib.csproj
#:property PublishAot=false
using System.Runtime.InteropServices;
using GTVoIPLib;

Show(new Channel
{
    nChannelID = 1, szName = "Lobby", szTopic = "Welcome",
    nChannelType = (int)(ChannelType.CHANNEL_STATIC | ChannelType.CHANNEL_ECHO)
});
Show(new FileTransfer
{
    nTransferID = 2, nChannelID = 1, szLocalFilePath = "song.wav", szRemoteFileName = "song.wav",
    nFileSize = 4096, bInbound = -1
});

// Marshals into unmanaged memory, as a native call receives it, and prints what comes back.
static void Show<T>(T value) where T : struct
{
    IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf<T>());
    // The block was just allocated, so there are no earlier contents to free (false).
    Marshal.StructureToPtr(value, p, false);
    T back = Marshal.PtrToStructure<T>(p);
    // Frees the unmanaged data behind the string fields before the block that points to it is
    // released.
    Marshal.DestroyStructure<T>(p);
    Marshal.FreeHGlobal(p);
    foreach (var field in typeof(T).GetFields())
    {
        Console.WriteLine($"{typeof(T).Name}.{field.Name} = {field.GetValue(back)}");
    }
}
