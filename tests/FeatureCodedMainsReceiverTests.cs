/*
 * Drives the coded mains receiver plug-in against an in-memory MemoryBankDevice and checks its
 * results: the byte in the device's bank, the handler's TempModel, saved and loaded FeatureData,
 * and the errors raised through ErrorMessage. xUnit creates a new instance of the class for each
 * test, so every test starts from the constructor's fresh plug-in, device, model and empty error
 * list, with the control output at its default of 0.
 */
using System;
using System.Collections.Generic;
using Device;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using Xunit;

namespace FeatureCodedMainsReceiver.Tests
{
    public class FeatureCodedMainsReceiverTests
    {
        /// <summary>
        /// These are the bank and offset at which the tests expect the script to keep the control
        /// output byte; the write and read tests go through them.
        /// </summary>
        private const ushort FeatureMemoryBank = 0x9F00;
        private const byte ControlOutputOffset = 0x04;

        private readonly FeatureCodedMainsReceiver plugin = new FeatureCodedMainsReceiver();
        private readonly MemoryBankDevice device = new MemoryBankDevice();
        /// <summary>
        /// Only the error info is kept, so the error tests can compare the exact message text.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        private readonly CodedMainsReceiverViewModel model;
        private readonly FeatureDataHandlerBase handler;

        public FeatureCodedMainsReceiverTests()
        {
            model = (CodedMainsReceiverViewModel)plugin.GetViewModel(1);
            handler = plugin.GetDataHandler(model);
            handler.Script = plugin.GetScript(FeatureSet.CodedMainsReceiver.G1ScriptId, device);
            handler.ReadNode = handler.WriteNode = new NetworkNode();
            handler.ErrorMessage += (info, solution) => errors.Add(info);
        }

        /// <summary>
        /// The model, TempModel and loaded models are all cast to CodedMainsReceiverViewModelData,
        /// and the cast throws if the plug-in returns another type.
        /// </summary>
        private static byte ControlOutputOf(FeatureViewModel viewModel)
        {
            return ((CodedMainsReceiverViewModelData)viewModel).ControlOutput.Value;
        }

        [Fact]
        public void PluginHandsOutViewModelScriptAndDataHandler()
        {
            Assert.Equal(0, model.ControlOutput.Value);
            Assert.Equal(0, model.ControlOutput.Min);
            Assert.Equal(100, model.ControlOutput.Max);
            Assert.Equal("Control output", model.ControlOutput.Description);
            Assert.True(model.IsValid);
            Assert.Equal(new List<ushort> { FeatureMemoryBank }, handler.Script.UsedMemoryBanks());
            // An unknown script id gives null rather than a script.
            Assert.Null(plugin.GetScript("OtherScript", device));
            // The handler keeps the caller's model instance and does not take a copy of it.
            Assert.Same(model, handler.Model);
        }

        [Fact]
        public void WriteConfigurationStoresControlOutputAndLocksTheBank()
        {
            model.ControlOutput.Value = 42;

            handler.WriteConfiguration();

            Assert.Empty(errors);
            // The bank is created zero-filled on first use, so 42 at offset 4 can only have come
            // from the write.
            Assert.Equal(42, device.MemoryBank(FeatureMemoryBank)[ControlOutputOffset]);
            // The device refuses writes to a locked bank, so this throw shows that the script
            // locked the bank again after writing.
            Assert.Throws<InvalidOperationException>(() => device.WriteMemoryBank(FeatureMemoryBank, ControlOutputOffset, new byte[] { 1 }, handler.WriteNode));
        }

        [Fact]
        public void ReadConfigurationFillsTempModelFromTheDevice()
        {
            // The byte is put straight into device memory so that the read has a known value to
            // find.
            device.MemoryBank(FeatureMemoryBank)[ControlOutputOffset] = 17;

            handler.ReadConfiguration();

            Assert.Equal(17, ControlOutputOf(handler.TempModel));
            // model still holds 0 against the 17 that was read, so the two differ until the next
            // line makes them match.
            Assert.False(model.EqualsViewModelFromDevice(handler.TempModel, true, true));
            model.ControlOutput.Value = 17;
            Assert.True(model.EqualsViewModelFromDevice(handler.TempModel, true, true));
        }

        [Fact]
        public void GetFeatureDataSavesOnlyValidAllowedValues()
        {
            model.ControlOutput.Value = 42;
            var saved = handler.GetFeatureData(true);
            Assert.True(((IFileDataHandler)handler).IsDataValidForSaving());
            // The cast is needed because the cell is a boxed byte, and a boxed int 42 would not be
            // equal to it.
            Assert.Equal((byte)42, saved.ItemData[FeatureSet.CodedMainsReceiver.ControlOutput].FeatureData.Rows[0][FeatureSet.CodedMainsReceiver.ControlOutput]);
            // With saving not allowed, no items are produced at all.
            Assert.Empty(handler.GetFeatureData(false).ItemData);
            Assert.Empty(errors);

            // 150 lies above the maximum of 100, so saving is refused and exactly one error names
            // the feature.
            model.ControlOutput.Value = 150;

            Assert.False(((IFileDataHandler)handler).IsDataValidForSaving());
            Assert.Empty(handler.GetFeatureData(true).ItemData);
            Assert.Equal("The data of feature CodedMainsReceiver is invalid.", Assert.Single(errors));
        }

        [Fact]
        public void SetFeatureDataLoadsASavedValueIntoANewModel()
        {
            model.ControlOutput.Value = 42;
            var saved = handler.GetFeatureData(true);
            // Changing the model after saving shows that loading builds a separate model instead
            // of writing into this one.
            model.ControlOutput.Value = 5;

            var loaded = handler.SetFeatureData(saved, true, true);

            Assert.Equal(42, ControlOutputOf(loaded));
            Assert.True(loaded.IsValid);
            Assert.Equal(5, model.ControlOutput.Value);
            // With loading of the configuration turned off, the saved 42 is ignored and the new
            // model keeps the default 0.
            Assert.Equal(0, ControlOutputOf(handler.SetFeatureData(saved, true, false)));
            Assert.Empty(errors);

            // A FeatureData with no items cannot be loaded, so the result is null and the loading
            // error is reported once.
            Assert.Null(handler.SetFeatureData(new FeatureData(FeatureSet.CodedMainsReceiver.FeatureId, null, 1), true, true));
            Assert.Equal("Error while loading the values of feature CodedMainsReceiver.", Assert.Single(errors));
        }

        [Fact]
        public void CopyTakesAnotherModelsValueAndRefusesOtherModels()
        {
            var source = (CodedMainsReceiverViewModel)plugin.GetViewModel(1);
            source.ControlOutput.Value = 60;
            var changes = new List<bool>();
            model.ViewModelChanged += (sender, updateView) => changes.Add(updateView);

            model.Copy(source);

            Assert.Equal(60, model.ControlOutput.Value);
            // Copy must raise ViewModelChanged twice: first with updateView false, then with true.
            Assert.Equal(new List<bool> { false, true }, changes);
            // Copying from a view model of another type throws ArgumentException.
            Assert.Throws<ArgumentException>(() => model.Copy(new OtherViewModel()));
        }

        /// <summary>
        /// A minimal view model of another type, used only as the wrong input for Copy; its members
        /// do nothing.
        /// </summary>
        private class OtherViewModel : FeatureViewModel
        {
            public OtherViewModel() : base("Other", "Other", 1, null) { }

            public override object Clone() => null;
            public override void InitializeParameterDictionary() { }
            public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration) => false;
        }
    }
}
