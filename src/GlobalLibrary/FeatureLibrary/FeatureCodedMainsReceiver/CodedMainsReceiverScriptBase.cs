/*
 * Holds the ControlOutput result table and queues read and write actions on the base script,
 * leaving the actual device access to subclasses through ReadNodeCore and WriteNodeCore.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics.Scripts;
using Utility;

abstract class CodedMainsReceiverScriptBase : FeatureScript
{
    protected CodedMainsReceiverScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var table = new DataTable(FeatureSet.CodedMainsReceiver.ControlOutput);
        table.Columns.Add(FeatureSet.CodedMainsReceiver.ControlOutput, typeof(byte));
        FeatureData.Add(FeatureSet.CodedMainsReceiver.ControlOutput, table);
    }

    internal void QueueReadNode(NetworkNode node)
    {
        // Clearing before queuing leaves the table holding just the row the next read adds, which
        // the data handler then reads as row 0.
        FeatureData[FeatureSet.CodedMainsReceiver.ControlOutput].Clear();
        QueueAction(() => ReadNodeCore(node), 
            FeatureSet.CodedMainsReceiver.ControlOutput, ReadWriteStatus.ReadParameters, node);
    }

    internal void QueueWriteNode(byte data, NetworkNode node)
    {
        QueueAction(() => WriteNodeCore(data, node), 
            FeatureSet.CodedMainsReceiver.ControlOutput, ReadWriteStatus.WriteParameters, node);
    }

    protected abstract void ReadNodeCore(NetworkNode node);
    protected abstract void WriteNodeCore(byte data, NetworkNode node);
}
