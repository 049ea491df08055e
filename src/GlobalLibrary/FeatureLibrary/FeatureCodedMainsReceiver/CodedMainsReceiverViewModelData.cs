/*
 * Defines the view model that holds one byte parameter, ControlOutput, stored in the Parameters
 * dictionary under its feature name. The public constructor builds the dictionary and applies the
 * min, max and default values. The private constructor used by Clone builds a fresh dictionary and
 * copies the source's state into it through the base Copy.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedMainsReceiver
{
    public class CodedMainsReceiverViewModelData : FeatureViewModel
    {
        public CodedMainsReceiverViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            SetDefaultValues();
        }

        private CodedMainsReceiverViewModelData(CodedMainsReceiverViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Used only for Cloning

            InitializeParameterDictionary();

            // Calls base.Copy directly, bypassing this class's override with its type check and
            // InvokeViewModelChanged call.
            base.Copy(model);
        }

        /// <summary>
        /// The cast throws if the dictionary entry is not a Parameter&lt;byte&gt;.
        /// </summary>
        public Parameter<byte> ControlOutput => (Parameter<byte>)Parameters[FeatureSet.CodedMainsReceiver.ControlOutput];
        
        public override object Clone()
        {
            return new CodedMainsReceiverViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            var source = model as CodedMainsReceiverViewModelData;
            if (source == null)
            {
                throw new ArgumentException("Some error message");
            }

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Any other model type compares as unequal; a matching type defers to the base parameter
        /// comparison.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as CodedMainsReceiverViewModelData;
            if (otherModel == null)
            {
                return false;
            }

            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Each call replaces the whole dictionary with a fresh parameter, so values set earlier
        /// are lost; both constructors call it before setting or copying values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>()
            {
                { FeatureSet.CodedMainsReceiver.ControlOutput, new Parameter<byte>(FeatureSet.CodedMainsReceiver.ControlOutput, Strings.ControlOutput) }
            };
        }

        private void SetDefaultValues()
        {
            HasEnabled = true;

            ControlOutput.Min = FeatureSet.CodedMainsReceiver.ControlOutput_Min;
            ControlOutput.Max = FeatureSet.CodedMainsReceiver.ControlOutput_Max;
            ControlOutput.Value = FeatureSet.CodedMainsReceiver.ControlOutput_Default;
        }
    }
}
