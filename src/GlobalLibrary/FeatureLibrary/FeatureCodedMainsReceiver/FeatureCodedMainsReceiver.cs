/*
 * Plugin entry point that creates the feature's script, view model and data handler. GetScript
 * knows only the G1 script id. GetViewModel always uses the fixed feature id and short name,
 * whatever featureId and readableName it is given. GetDataHandler does not use featureSet or
 * privilegesData.
 */
using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using CommLayer;
using Utility;
using FeatureGenerics.DataHandler;

namespace FeatureCodedMainsReceiver
{
    public class FeatureCodedMainsReceiver : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.CodedMainsReceiver.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Only this id maps to a script; callers must handle the null returned for any other
            // id.
            if (scriptId == FeatureSet.CodedMainsReceiver.G1ScriptId)
            {
                return new CodedMainsReceiverScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new CodedMainsReceiverViewModel(FeatureSet.CodedMainsReceiver.FeatureId,
                FeatureSet.CodedMainsReceiver.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new CodedMainsReceiverDataHandler(viewModel);
        }
    }
}
