// Stand-in for the configurator's CommLayer library: the communication manager that the scripts talk to a device through.
using NetworkLayout;

namespace CommLayer
{
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(ushort memoryBank, byte offset, int length, NetworkNode node);
        void WriteMemoryBank(ushort memoryBank, byte offset, byte[] data, NetworkNode node);
        void SetMemoryBankLock(ushort memoryBank, bool locked, NetworkNode node);
    }
}
