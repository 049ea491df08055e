// Stand-in for the configurator's FeatureGenerics library: its shared strings.
namespace FeatureGenerics
{
    public static class FeatureGenericStrings
    {
        public const string DataHandler_Error_WhileLoadingFeatureValues = "Error while loading the values of feature {0}.";
        public const string DataHandler_Error_FeatureDataIsInvalid = "The data of feature {0} is invalid.";
    }
}
