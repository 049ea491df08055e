// Stand-in for a device on the bus: its memory banks held in memory, zero-filled; a bank takes writes only while unlocked.
using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

namespace Device
{
    public class MemoryBankDevice : ICommunicationManager
    {
        private readonly Dictionary<ushort, byte[]> memoryBanks = new Dictionary<ushort, byte[]>();
        private readonly HashSet<ushort> unlockedMemoryBanks = new HashSet<ushort>();

        public byte[] MemoryBank(ushort memoryBank)
        {
            if (!memoryBanks.ContainsKey(memoryBank))
            {
                memoryBanks[memoryBank] = new byte[256];
            }

            return memoryBanks[memoryBank];
        }

        public byte[] ReadMemoryBank(ushort memoryBank, byte offset, int length, NetworkNode node)
        {
            return MemoryBank(memoryBank).AsSpan(offset, length).ToArray();
        }

        public void WriteMemoryBank(ushort memoryBank, byte offset, byte[] data, NetworkNode node)
        {
            if (!unlockedMemoryBanks.Contains(memoryBank))
            {
                throw new InvalidOperationException($"Memory bank 0x{memoryBank:X4} is locked.");
            }

            data.CopyTo(MemoryBank(memoryBank), offset);
        }

        public void SetMemoryBankLock(ushort memoryBank, bool locked, NetworkNode node)
        {
            if (locked)
            {
                unlockedMemoryBanks.Remove(memoryBank);
            }
            else
            {
                unlockedMemoryBanks.Add(memoryBank);
            }
        }
    }
}
