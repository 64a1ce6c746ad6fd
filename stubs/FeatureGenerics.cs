// Stand-in for the host program's FeatureGenerics library: the plug-in interface, shared strings and
// constants, and types that the plug-ins only name in signatures.
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureGenerics
{
    public static class FeatureGenericStrings
    {
        public const string DataHandler_Error_WhileLoadingFeatureValues = "The values of feature {0} could not be loaded.";
        public const string DataHandler_Error_WhileSavingFeatureValues = "The feature values are not valid and are not saved.";
        public const string DataHandler_Error_FeatureDataIsInvalid = "The data of feature {0} is not valid.";
        public const string Validator_IncorrectModelProvided = "The model given is not a {0} model.";
        public const string ViewModel_Lux = "lx";
        public const string ViewModel_Hours = "h";
    }

    public class PrivilegesData
    {
    }
}

namespace FeatureGenerics.Constants
{
    public static class FeatureConstants
    {
        public const int FeatureVersion1 = 1;
    }
}

namespace FeatureGenerics.Interfaces
{
    public interface IFeatures
    {
    }

    /// <summary>
    /// What the host program asks of each feature plug-in that it loads.
    /// </summary>
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);

        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null);

        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);

        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null);
    }
}
