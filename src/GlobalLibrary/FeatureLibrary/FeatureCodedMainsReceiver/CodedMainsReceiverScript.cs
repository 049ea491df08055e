/*
 * Implements device access for the feature. A read fetches one byte at a fixed offset of one
 * memory bank and appends it to the ControlOutput table. A write unlocks the bank, writes the byte
 * and locks it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class CodedMainsReceiverScript : CodedMainsReceiverScriptBase
{
    private const ushort FEATURE_MB = 0x9F00;
    private const byte CONTROL_OUTPUT = 0x04;

    public CodedMainsReceiverScript(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { FEATURE_MB };
    }

    protected override void ReadNodeCore(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, CONTROL_OUTPUT, 1, ReadControlOutput, node);
    }

    protected override void WriteNodeCore(byte data, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank ends locked after the value is
        // written.
        UnlockMemoryBank(FEATURE_MB, node);
        WriteMemoryBank(FEATURE_MB, CONTROL_OUTPUT, new[] { data }, node);
        LockMemoryBank(FEATURE_MB, node);
    }

    private void ReadControlOutput(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedMainsReceiver.ControlOutput].Rows.Add(message.Data[0]);
    }
}
