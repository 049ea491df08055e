/*
 * Extends the data view model so that Copy unsubscribes events while copying, resubscribes them
 * afterwards, then signals a change with true where the base class passes false.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedMainsReceiver
{
    public class CodedMainsReceiverViewModel : CodedMainsReceiverViewModelData
    {
        public CodedMainsReceiverViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();

            InvokeViewModelChanged(true);
        }
    }
}
