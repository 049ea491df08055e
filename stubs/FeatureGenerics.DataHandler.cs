// Stand-in for the configurator's FeatureGenerics library: the feature's file data and the base of its data handler.
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureGenerics.DataHandler
{
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion) { }

        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }
        public DataTable FeatureData { get; set; }
    }

    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();
    }

    public abstract class FeatureDataHandlerBase
    {
        private FeatureScript script;

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, IFeatures featureSet)
        {
            Model = viewModel;
            TempModel = (FeatureViewModel)viewModel.Clone();
            FeatureId = featureSet.FeatureId;
        }

        public event Action<string, string> ErrorMessage;

        public FeatureViewModel Model { get; }
        public FeatureViewModel TempModel { get; }
        public string FeatureId { get; }
        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }

        public FeatureScript Script
        {
            get => script;
            set
            {
                script = value;
                script.FeatureDataReceived += HandleFeatureDataReceived;
            }
        }

        protected void InvokeErrorMessage(string errorInfo, string errorSolution)
        {
            ErrorMessage?.Invoke(errorInfo, errorSolution);
        }

        protected void ExecuteReadWriteFunction(Action function, string featureName)
        {
            try
            {
                function();
            }
            catch (InvalidOperationException ex)
            {
                InvokeErrorMessage($"{featureName}: {ex.Message}", null);
            }
        }

        public abstract FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
        public abstract FeatureData GetFeatureData(bool allowSaving);
        public abstract void HandleFeatureDataReceived(string featureName);
        public abstract void WriteConfiguration();
        public abstract void ReadConfiguration();
    }
}
