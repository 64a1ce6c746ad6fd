/*
 * Connects the read-only device-info view model to its script. ReadConfiguration queues a
 * device-info readout on the script, and HandleFeatureDataReceived copies the first row of the
 * returned table into the temporary model's five string parameters. Saving yields an empty
 * FeatureData that carries only the feature's id, extension and version.
 */
using System.Data;
using FeatureComBox;
using FeatureGenerics.DataHandler;
using Utility;

class ComBoxReadOnlyDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
  internal ComBoxReadOnlyDataHandler(ComBoxReadOnlyViewModel viewModel) : base(viewModel, FeatureSet.ComBoxReadOnly) { }

  private ComBoxReadOnlyViewModelData TempViewModelData { get { return (ComBoxReadOnlyViewModelData)TempModel; } }
  private ComBoxReadOnlyViewModelData ViewModelData { get { return (ComBoxReadOnlyViewModelData)Model; } }

  /// <summary>
  /// The data and both flags are not used; the result is a new object built by Clone from the
  /// current model.
  /// </summary>
  public FeatureGenerics.ViewModel.FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
  {
    return (ComBoxReadOnlyViewModelData)ViewModelData.Clone();
  }

  /// <summary>
  /// Neither branch adds any parameter values to the result; an invalid model only raises an error
  /// message before the same empty FeatureData is returned.
  /// </summary>
  public FeatureData GetFeatureData(bool allowSaving)
  {
    FeatureData fd = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

    if (!Model.IsValid)
    {
      InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId),
                   null);
      return fd;
    }

    return fd;
  }

  public bool IsDataValidForSaving()
  {
    return Model.IsValid;
  }

  public override void ReadConfiguration()
  {
    ComBoxReadOnlyScriptBase comBoxReadOnlyScript = (ComBoxReadOnlyScriptBase)Script;
    ExecuteReadWriteFunction(() => comBoxReadOnlyScript.QueueDeviceInfoRead(ReadNode), FeatureSet.ComBoxReadOnly.DeviceInfo);
  }

  /// <summary>
  /// Reads row 0 only, so the table needs at least one row, with a string in each of the five
  /// columns for the casts to succeed. Values go into TempModel, not Model.
  /// </summary>
  public override void HandleFeatureDataReceived(string featureName)
  {
    DataTable tableData = Script.GetData(featureName);

    TempViewModelData.CommercialDesignation10Nc.Value = (string)tableData.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc];
    TempViewModelData.CommercialDesignationLlc.Value = (string)tableData.Rows[0][FeatureSet.ComBoxReadOnly.CommercialDesignationLlc];
    TempViewModelData.CtcId.Value = (string)tableData.Rows[0][FeatureSet.ComBoxReadOnly.CtcId];
    TempViewModelData.SwVersion.Value = (string)tableData.Rows[0][FeatureSet.ComBoxReadOnly.SwVersion];
    TempViewModelData.ModemHwSwVersion.Value = (string)tableData.Rows[0][FeatureSet.ComBoxReadOnly.ModemHwSwVersion];
  }
}
