// Stand-in for the host program's CommLayer and CommLayerInterface libraries: the channel to a luminaire
// and the message that a memory bank read answers with.
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// The channel to a luminaire's memory banks.
    /// </summary>
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort bank, byte address, byte length);

        void WriteMemoryBank(NetworkNode node, ushort bank, byte address, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort bank);

        void LockMemoryBank(NetworkNode node, ushort bank);
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// The answer to a memory bank read: the start address that was read and the bytes found there.
    /// </summary>
    public class CommunicationMessage
    {
        public byte Addr { get; set; }

        public byte[] Data { get; set; }
    }
}
