// Stand-in for the configurator's FeatureGenerics library: the base of a feature's device script.
// The configurator runs queued actions on its own thread; this stand-in runs each at once.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager commManager;

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
        }

        public event Action<string> FeatureDataReceived;

        protected Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        public DataTable GetData(string name)
        {
            return FeatureData[name];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            action();

            if (status == ReadWriteStatus.ReadParameters)
            {
                FeatureDataReceived?.Invoke(featureName);
            }
        }

        protected void ReadMemoryBank(ushort memoryBank, byte offset, int length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(new CommunicationMessage { Data = commManager.ReadMemoryBank(memoryBank, offset, length, node) });
        }

        protected void WriteMemoryBank(ushort memoryBank, byte offset, byte[] data, NetworkNode node)
        {
            commManager.WriteMemoryBank(memoryBank, offset, data, node);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.SetMemoryBankLock(memoryBank, false, node);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.SetMemoryBankLock(memoryBank, true, node);
        }
    }
}
