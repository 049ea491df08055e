// Plays the configurator's part: joins the plug-in's parts to a device stand-in, writes, reads, saves and loads Control output.
using System;
using System.Data;
using Device;
using FeatureCodedMainsReceiver;
using FeatureGenerics.DataHandler;
using NetworkLayout;
using Utility;

// byte.Parse throws on text that is not a whole number from 0 to 255, and a value from 101 to 255
// parses but lies above the maximum of 100 that the tests check.
byte value = byte.Parse(args[0]);
string file = args[1];

var plugin = new FeatureCodedMainsReceiver.FeatureCodedMainsReceiver();
var model = (CodedMainsReceiverViewModel)plugin.GetViewModel(1);
var handler = plugin.GetDataHandler(model);
// The script runs on an in-memory MemoryBankDevice, so the write and read below touch memory banks
// in this process only.
handler.Script = plugin.GetScript(FeatureSet.CodedMainsReceiver.G1ScriptId, new MemoryBankDevice());
handler.ReadNode = handler.WriteNode = new NetworkNode();
// Read, write, save and load failures are reported through this event and printed here.
handler.ErrorMessage += (info, solution) => Console.WriteLine($"Error: {info} {solution}");

model.ControlOutput.Value = value;
Console.WriteLine($"{model.ControlOutput.Description}: {model.ControlOutput.Value} (valid: {model.IsValid})");

handler.WriteConfiguration();
// Reading fills the handler's TempModel, not model, so the comparison below checks the value read
// from the device against the one written.
handler.ReadConfiguration();
var readModel = (CodedMainsReceiverViewModelData)handler.TempModel;
Console.WriteLine($"Read from device: {readModel.ControlOutput.Value} (equals model: {model.EqualsViewModelFromDevice(readModel, true, true)})");

var dataSet = new DataSet(FeatureSet.CodedMainsReceiver.FeatureId);
foreach (var item in handler.GetFeatureData(true).ItemData.Values)
{
    dataSet.Tables.Add(item.FeatureData);
}
// WriteSchema stores the column types along with the data; without it, ReadXml would give the
// control output back as text instead of a byte.
dataSet.WriteXml(file, XmlWriteMode.WriteSchema);

var loadedSet = new DataSet();
loadedSet.ReadXml(file);
var loadedData = new FeatureData(FeatureSet.CodedMainsReceiver.FeatureId, model.FeatureIdExtension, model.FeatureVersion);
foreach (DataTable table in loadedSet.Tables)
{
    loadedData.ItemData.Add(table.TableName, new FeatureItemData { ItemName = table.TableName, FeatureData = table });
}
// SetFeatureData returns a new model and leaves model untouched, or it returns null and reports an
// error when the data cannot be loaded.
var loadedModel = (CodedMainsReceiverViewModelData)handler.SetFeatureData(loadedData, true, true);
if (loadedModel != null)
{
    Console.WriteLine($"Loaded from {file}: {loadedModel.ControlOutput.Value}");
}
