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
  /// Plugin entry point for the read-only combox feature. It mirrors FeatureComBox but uses the
  /// read-only script, view model and data handler, and its own feature ID.
  /// </summary>
  public class FeatureComBoxReadOnly : IFeaturePlugin
  {
    /// <summary>
    /// Get the unique ID of the feature.
    /// </summary>
    public string FeatureId => FeatureSet.ComBoxReadOnly.FeatureId;

    /// <summary>
    /// Get new command set corresponding to this feature.
    /// </summary>
    /// <param name="viewModel">View model related to this command set.</param>
    /// <param name="featureSet">Featureset in some cases, which can be used to take other features dependencies.</param>
    /// <returns>Command set object.</returns>
    public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
    {
      // The "as" cast gives null for any model that is not a ComBoxReadOnlyViewModel, including
      // the writable ComBoxViewModel.
      return new ComBoxReadOnlyDataHandler(viewModel as ComBoxReadOnlyViewModel);
    }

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
      // The script ID comes from ScriptIdReadOnly, not ScriptId; any other ID returns null.
      switch (scriptId)
      {
        case ScriptIdReadOnly.ReadComBox: return new ComBoxReadOnlyScript(commManager);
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
      // from FeatureSet.ComBoxReadOnly.
      return new ComBoxReadOnlyViewModel(FeatureSet.ComBoxReadOnly.FeatureId, FeatureSet.ComBoxReadOnly.ShortName, featureVersion);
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
  }
}
