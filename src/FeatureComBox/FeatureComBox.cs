#region


using CommLayer;

using DeviceLayerInterface;

using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;

using NetworkLayout;

using Utility;

#endregion

namespace FeatureComBox
{
  /// <summary>
  /// Plugin entry point for the writable combox feature. It supplies the read script, the view
  /// model and the data handler.
  /// </summary>
  public class FeatureComBox : IFeaturePlugin
  {
    /// <summary>
    /// Get the unique ID of the feature.
    /// </summary>
    public string FeatureId => FeatureSet.ComBox.FeatureId;

    /// <summary>
    /// Returns a script of device SW.
    /// Features should contain their device SW scripts themselves because of commands can be different with different firmware.
    /// </summary>
    /// <param name="scriptId">Unique ID for the script.</param>
    /// <param name="commManager">CommManager that is used for communication to the device.</param>
    /// <param name="specialParametersObject">Optional parameter which can be used to deliver other features parameters without dependecies.</param>
    /// <returns>Script object.</returns>
    public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
    {
      // Only the combox read script is known here; any other ID returns null, so callers must
      // handle a null script.
      switch (scriptId)
      {
        case ScriptId.ReadComBox: return new ComBoxScript(commManager);
      }
      return null;
    }

    /// <summary>
    /// Get new view model corresponding to this feature.
    /// </summary>
    /// <param name="featureVersion">Feature version used in the view model.</param>
    /// <param name="featureId">Unique feature ID.</param>
    /// <param name="readableName">Name shown in configuration file name field.</param>
    /// <param name="specialParametersObject">Optional parameter which can be used to deliver other features parameters without dependecies.</param>
    /// <returns>View model.</returns>
    public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
    {
      // The featureId and readableName arguments are ignored; the ID and short name always come
      // from FeatureSet.ComBox.
      return new ComBoxViewModel(FeatureSet.ComBox.FeatureId, FeatureSet.ComBox.ShortName, featureVersion);
    }

    /// <summary>
    /// Initializes the feature view model from the device specific properties.
    /// </summary>
    /// <param name="properties">Device specific properties.</param>
    /// <param name="viewModel">View model to be initialized.</param>
    /// <param name="readNode">The node read from the luminaire</param>
    public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
    {
    }

    /// <summary>
    /// Get new command set corresponding to this feature.
    /// </summary>
    /// <param name="viewModel">View model related to this command set.</param>
    /// <param name="featureSet">Featureset in some cases, which can be used to take other features dependencies.</param>
    /// <returns>Command set object.</returns>
    public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
    {
      // The "as" cast gives null when the model is not a ComBoxViewModel, and the handler is then
      // built with null.
      return new ComBoxDataHandler(viewModel as ComBoxViewModel);
    }
  }
}
