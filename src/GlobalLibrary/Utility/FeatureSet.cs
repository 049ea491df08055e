/*
 * Gives the coded mains receiver feature's identifiers and its control output's name, range 0 to
 * 100 and default 0, through one shared static instance that the example and the tests read.
 */
using FeatureGenerics.Interfaces;

namespace Utility
{
    public static class FeatureSet
    {
        public static readonly CodedMainsReceiverFeature CodedMainsReceiver = new CodedMainsReceiverFeature();
    }

    public class CodedMainsReceiverFeature : IFeatures
    {
        public string FeatureId => "CodedMainsReceiver";
        public string ShortName => "Coded mains receiver";
        public string G1ScriptId => "CodedMainsReceiverG1";
        public string ControlOutput => "ControlOutput";
        public byte ControlOutput_Min => 0;
        public byte ControlOutput_Max => 100;
        public byte ControlOutput_Default => 0;
    }
}
