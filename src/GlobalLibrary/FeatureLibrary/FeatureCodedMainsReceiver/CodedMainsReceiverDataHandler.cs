/*
 * Moves the single ControlOutput byte between the feature view model, saved feature data and the
 * device script. SetFeatureData loads a saved table into a clone of the temporary model.
 * GetFeatureData builds a one-row table from the committed model. HandleFeatureDataReceived copies
 * a device read into the temporary model. ReadConfiguration and WriteConfiguration queue script
 * actions on the read or write node, and a read's result comes back through
 * HandleFeatureDataReceived under the same ControlOutput name.
 */
using System.Data;
using FeatureCodedMainsReceiver;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

class CodedMainsReceiverDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public CodedMainsReceiverDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.CodedMainsReceiver) { }

    /// <summary>
    /// Typed views of the base Model and TempModel; the casts throw InvalidCastException if the
    /// handler was built around another view model type.
    /// </summary>
    private CodedMainsReceiverViewModelData model => (CodedMainsReceiverViewModelData)Model;
    private CodedMainsReceiverViewModelData tempModel => (CodedMainsReceiverViewModelData)TempModel;

    public override FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // A missing ControlOutput item is reported through the error message and null is returned,
        // so the caller gets no model rather than a partly loaded one.
        if (!data.ItemData.ContainsKey(FeatureSet.CodedMainsReceiver.ControlOutput))
        {
            string errorInfo = string.Format(
                FeatureGenerics.FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            string errorSolution = null;
            InvokeErrorMessage(errorInfo, errorSolution);
            return null;
        }

        // Work is done on a clone so the shared temporary model stays untouched; when
        // allowLoadingConfiguration is false the clone is only validated and returned.
        var tempModelCopy = (CodedMainsReceiverViewModelData)tempModel.Clone();

        if (allowLoadingConfiguration)
        {
            tempModelCopy.SuspendEvents();

            // Only row 0 of the item's table is read, so an empty table throws; the cell is
            // unboxed as byte, matching the byte column GetFeatureData writes.
            tempModelCopy.ControlOutput.Value = (byte) data.ItemData[FeatureSet.CodedMainsReceiver.ControlOutput].FeatureData.Rows[0][FeatureSet.CodedMainsReceiver.ControlOutput];
            
            tempModelCopy.ResumeEvents();
        }

        tempModelCopy.Validate();
        return tempModelCopy;
    }

    public override FeatureData GetFeatureData(bool allowSaving)
    {
        FeatureData savedData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model still yields a FeatureData carrying id, extension and version, but with
        // no items.
        if (!model.IsValid)
        {
            string errorInfo =
                string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid,
                    FeatureId);
            string errorSolution = null;
            InvokeErrorMessage(errorInfo, errorSolution);
            return savedData;
        }

        // When allowSaving is false the result likewise carries no items.
        if (allowSaving)
        {
            var dataTable = new DataTable(FeatureSet.CodedMainsReceiver.ControlOutput);
            dataTable.Columns.Add(FeatureSet.CodedMainsReceiver.ControlOutput, typeof(byte));

            dataTable.Rows.Add(model.ControlOutput.Value);
            
            FeatureItemData dataItem = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMainsReceiver.ControlOutput,
                FeatureData = dataTable
            };

            savedData.ItemData.Add(dataItem.ItemName, dataItem);
        }

        return savedData;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.CodedMainsReceiver.ControlOutput)
        {
            var receivedData = Script.GetData(FeatureSet.CodedMainsReceiver.ControlOutput);
            // Reads the first row of the table the script filled in ReadControlOutput.
            tempModel.ControlOutput.Value = receivedData.Rows[0].Field<byte>(FeatureSet.CodedMainsReceiver.ControlOutput);
        }
    }

    public override void WriteConfiguration()
    {
        // The value is captured in a local now, so edits made to the model after queuing do not
        // change what the queued write sends.
        byte data = model.ControlOutput.Value;
        var script = (CodedMainsReceiverScriptBase)Script;
        ExecuteReadWriteFunction(() => script.QueueWriteNode(data, WriteNode), FeatureSet.CodedMainsReceiver.ControlOutput);
    }

    public override void ReadConfiguration()
    {
        var script = (CodedMainsReceiverScriptBase)Script;
        ExecuteReadWriteFunction(() => script.QueueReadNode(ReadNode), FeatureSet.CodedMainsReceiver.ControlOutput);
    }

    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }
}
