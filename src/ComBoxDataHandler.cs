/*
 * Moves the ten integer settings of the ComBox feature between a configuration file's FeatureData,
 * the view model data held by the base class, and the device script. Loading checks that every
 * item is present, clones the current Model, can overwrite the clone's values from the first row
 * of each item's table, and then validates the clone. Saving does the reverse by building a
 * one-column, one-row Int32 table for each setting, but only when the Model is valid and saving is
 * allowed. Device reads and writes go through ExecuteReadWriteFunction, and a device response is
 * written into TempModel rather than Model.
 */
using System;
using System.Data;
using System.Linq;
using FeatureComBox;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Model and TempModel are shadowed below by getters that cast to ComBoxViewModelData, so every
/// member here needs the base class to hold that type; any other type throws InvalidCastException
/// on first access.
/// </summary>
internal class ComBoxDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    #region Constructors

    /// <summary>
    /// Hands the view model and the ComBox feature set to the base class; Model, TempModel, Script,
    /// FeatureId and the read/write helpers used below are inherited from it.
    /// </summary>
    public ComBoxDataHandler(ComBoxViewModel viewModel)
        : base(viewModel, FeatureSet.ComBox)
    {
    }

    #endregion Constructors

    #region IFileDataHandler Implementation

    /// <summary>
    /// The function is called whenever configuration is received.
    /// The function provides format conversion from the FeatureData object to the feature specific FeatureViewModel object
    /// and returns it. Create a new FeatureViewModel object and initialize it with the respective values
    /// available in the FeatureData object.
    /// </summary>
    /// <param name="data">Contains data loaded from detection configuration file</param>
    /// <param name="allowLoadingEnabled">Not used: the feature has no parameter with an enable flag</param>
    /// <param name="allowLoadingConfiguration">If flag is true, configuration values shall be set to the values available in the detection configuration file. Else, value given
    /// in ComBoxViewModelDefaults shall be used</param>
    /// <returns>FeatureViewModel object consisting of default values format based on input param 'data'</returns>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All ten keys are checked before any indexing, so a file missing an item raises an error
        // message and returns null instead of throwing KeyNotFoundException; callers must handle
        // the null.
        if (!AllValuesAreAvailable(data))
        {
            // FeatureId fills the placeholder in the shared error text so the message names the
            // feature that failed.
            string message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message, null);
            return null;
        }

        //allowLoadingEnabled is Dummy as of now. Feature ComBox has no parameter which has an enable flag configuration value
        ComBoxViewModelData targetViewModelData = (ComBoxViewModelData)Model.Clone();
        
        // When this is false, the clone keeps the values Clone gave it and goes straight to
        // validation, so the file's values are ignored.
        if (allowLoadingConfiguration)
        {
            // Each value comes from row 0 of the item's table, in the column that has the item's
            // name, which is the shape GetFeatureData writes. The (int) cast unboxes, so a stored
            // long or string throws InvalidCastException, and an empty table throws
            // IndexOutOfRangeException.
            targetViewModelData.DimmingInterface.Value = (int)data.ItemData[FeatureSet.ComBox.DimmingInterface].FeatureData.Rows[0][FeatureSet.ComBox.DimmingInterface];
            targetViewModelData.PhotocellOnLevel.Value = (int)data.ItemData[FeatureSet.ComBox.PhotocellOnLevel].FeatureData.Rows[0][FeatureSet.ComBox.PhotocellOnLevel];
            targetViewModelData.IntelligentLuminaire.Value = (int)data.ItemData[FeatureSet.ComBox.IntelligentLuminaire].FeatureData.Rows[0][FeatureSet.ComBox.IntelligentLuminaire];
            targetViewModelData.LampTechnology.Value = (int)data.ItemData[FeatureSet.ComBox.LampTechnology].FeatureData.Rows[0][FeatureSet.ComBox.LampTechnology];
            targetViewModelData.PhotocellOffLevel.Value = (int)data.ItemData[FeatureSet.ComBox.PhotocellOffLevel].FeatureData.Rows[0][FeatureSet.ComBox.PhotocellOffLevel];
            targetViewModelData.NumberOfDrivers.Value = (int)data.ItemData[FeatureSet.ComBox.NumberOfDrivers].FeatureData.Rows[0][FeatureSet.ComBox.NumberOfDrivers];
            targetViewModelData.LuxLumGain.Value = (int)data.ItemData[FeatureSet.ComBox.LuxLumGain].FeatureData.Rows[0][FeatureSet.ComBox.LuxLumGain];
            targetViewModelData.LampLifeTime.Value = (int)data.ItemData[FeatureSet.ComBox.LampLifeTime].FeatureData.Rows[0][FeatureSet.ComBox.LampLifeTime];
            targetViewModelData.NumberOfLamps.Value = (int)data.ItemData[FeatureSet.ComBox.NumberOfLamps].FeatureData.Rows[0][FeatureSet.ComBox.NumberOfLamps];
            targetViewModelData.Switching.Value = (int)data.ItemData[FeatureSet.ComBox.Switching].FeatureData.Rows[0][FeatureSet.ComBox.Switching];
        }

        // Validation runs on both branches, so the returned object has been validated whether its
        // values came from the file or from the clone.
        targetViewModelData.Validate();

        // The object is returned even if validation marked it invalid; only missing items lead to
        // a null return.
        return targetViewModelData;
    }

    /// <summary>
    /// Creates a new FeatureData object and appends it with configuration values from the calling object 'Model'
    /// </summary>
    /// <param name="allowSaving">If false, no configuration values are appended</param>
    /// <returns>FeatureData object consisting of Model values</returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The FeatureData is created before any check, so every return path yields an object with
        // the id, extension and version, even when it holds no items.
        FeatureData data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Unlike SetFeatureData, an invalid Model raises an error but still returns the
        // header-only data rather than null.
        if (Model.IsValid == false)
        {
            string message = FeatureGenericStrings.DataHandler_Error_WhileSavingFeatureValues;
            InvokeErrorMessage(message, null);
            return data;
        }

        // When saving is not allowed, the header-only data is returned without any message.
        if (allowSaving == false)
        {
            return data;
        }

        // One DataTable per setting, named after the item, with a single Int32 column of the same
        // name and exactly one row; SetFeatureData reads it back through Rows[0][name].
        DataTable dimmingInterfaceData = new DataTable(FeatureSet.ComBox.DimmingInterface);
        dimmingInterfaceData.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(Int32));
        dimmingInterfaceData.Rows.Add(Model.DimmingInterface.Value);
        FeatureItemData dimmingInterfaceItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.DimmingInterface, FeatureData = dimmingInterfaceData };
        // The key is ItemName, the same key AllValuesAreAvailable looks for when the file is
        // loaded again.
        data.ItemData.Add(dimmingInterfaceItem.ItemName, dimmingInterfaceItem);

        DataTable photocellOnLevelData = new DataTable(FeatureSet.ComBox.PhotocellOnLevel);
        photocellOnLevelData.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(Int32));
        photocellOnLevelData.Rows.Add(Model.PhotocellOnLevel.Value);
        FeatureItemData photocellOnLevelItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.PhotocellOnLevel, FeatureData = photocellOnLevelData };
        data.ItemData.Add(photocellOnLevelItem.ItemName, photocellOnLevelItem);

        DataTable intelligentLuminaireData = new DataTable(FeatureSet.ComBox.IntelligentLuminaire);
        intelligentLuminaireData.Columns.Add(FeatureSet.ComBox.IntelligentLuminaire, typeof(Int32));
        intelligentLuminaireData.Rows.Add(Model.IntelligentLuminaire.Value);
        FeatureItemData intelligentLuminaireItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.IntelligentLuminaire, FeatureData = intelligentLuminaireData };
        data.ItemData.Add(intelligentLuminaireItem.ItemName, intelligentLuminaireItem);

        DataTable lampTechnologyData = new DataTable(FeatureSet.ComBox.LampTechnology);
        lampTechnologyData.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(Int32));
        lampTechnologyData.Rows.Add(Model.LampTechnology.Value);
        FeatureItemData lampTechnologyItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.LampTechnology, FeatureData = lampTechnologyData };
        data.ItemData.Add(lampTechnologyItem.ItemName, lampTechnologyItem);

        DataTable photocellOffLevelData = new DataTable(FeatureSet.ComBox.PhotocellOffLevel);
        photocellOffLevelData.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(Int32));
        photocellOffLevelData.Rows.Add(Model.PhotocellOffLevel.Value);
        FeatureItemData photocellOffLevelItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.PhotocellOffLevel, FeatureData = photocellOffLevelData };
        data.ItemData.Add(photocellOffLevelItem.ItemName, photocellOffLevelItem);

        DataTable numberOfDriversData = new DataTable(FeatureSet.ComBox.NumberOfDrivers);
        numberOfDriversData.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(Int32));
        numberOfDriversData.Rows.Add(Model.NumberOfDrivers.Value);
        FeatureItemData numberOfDriversItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.NumberOfDrivers, FeatureData = numberOfDriversData };
        data.ItemData.Add(numberOfDriversItem.ItemName, numberOfDriversItem);

        DataTable luxLumGainData = new DataTable(FeatureSet.ComBox.LuxLumGain);
        luxLumGainData.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(Int32));
        luxLumGainData.Rows.Add(Model.LuxLumGain.Value);
        FeatureItemData luxLumGainItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.LuxLumGain, FeatureData = luxLumGainData };
        data.ItemData.Add(luxLumGainItem.ItemName, luxLumGainItem);

        DataTable lampLifeTimeData = new DataTable(FeatureSet.ComBox.LampLifeTime);
        lampLifeTimeData.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(Int32));
        lampLifeTimeData.Rows.Add(Model.LampLifeTime.Value);
        FeatureItemData lampLifeTimeItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.LampLifeTime, FeatureData = lampLifeTimeData };
        data.ItemData.Add(lampLifeTimeItem.ItemName, lampLifeTimeItem);

        DataTable numberOfLampsData = new DataTable(FeatureSet.ComBox.NumberOfLamps);
        numberOfLampsData.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(Int32));
        numberOfLampsData.Rows.Add(Model.NumberOfLamps.Value);
        FeatureItemData numberOfLampsItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.NumberOfLamps, FeatureData = numberOfLampsData };
        data.ItemData.Add(numberOfLampsItem.ItemName, numberOfLampsItem);

        DataTable switchingData = new DataTable(FeatureSet.ComBox.Switching);
        switchingData.Columns.Add(FeatureSet.ComBox.Switching, typeof(Int32));
        switchingData.Rows.Add(Model.Switching.Value);
        FeatureItemData switchingItem = new FeatureItemData() { ItemName = FeatureSet.ComBox.Switching, FeatureData = switchingData };
        data.ItemData.Add(switchingItem.ItemName, switchingItem);

        // After this point all ten items are present, so the result passes AllValuesAreAvailable
        // on reload.
        return data;
    }

    /// <summary>
    /// Checks validity of calling object 'Model' values before saving it. 
    /// </summary>
    /// <returns>True if configured values are valid, else returns false</returns>
    public bool IsDataValidForSaving()
    {
        // This is the same check that guards GetFeatureData, so true here means
        // GetFeatureData(true) will not take its error path.
        return Model.IsValid;
    }

    /// <summary>
    /// Reads configuration from device
    /// </summary>
    public override void ReadConfiguration()
    {
        // ReadValues is passed as a delegate together with FeatureSet.ComBox.Values as the feature
        // name, and ExecuteReadWriteFunction decides when it runs.
        ExecuteReadWriteFunction(ReadValues, FeatureSet.ComBox.Values);
    }

    /// <summary>
    /// Writes configuration to the device
    /// </summary>
    public override void WriteConfiguration()
    {
        // The values go to the script by position only, with no names attached, so this order,
        // which is alphabetical unlike the order used elsewhere in the file, is all that ties each
        // value to its setting.
        var values = new Int32[] { Model.DimmingInterface.Value, Model.IntelligentLuminaire.Value, Model.LampLifeTime.Value, Model.LampTechnology.Value, Model.LuxLumGain.Value, Model.NumberOfDrivers.Value, Model.NumberOfLamps.Value, Model.PhotocellOffLevel.Value, Model.PhotocellOnLevel.Value, Model.Switching.Value };
        // The array is filled before the lambda is created, so changes made to Model after this
        // call but before the queued write runs do not change what is written.
        ExecuteReadWriteFunction(() => ((ComBoxScriptBase)Script).QueueValuesWrite(values, WriteNode), FeatureSet.ComBox.Values);
    }

    /// <summary>
    /// Handles a complete set response for the feature sent from the device.
    /// </summary>
    /// <param name="featureName">Specifies the feature whose data can be connected to TempViewModel's data</param>
    public override void HandleFeatureDataReceived(String featureName)
    {
        // The table for featureName must hold at least one row with a column for each setting; a
        // missing column or an empty table throws here.
        DataTable data = Script.GetData(featureName);

        // Device values go into TempModel only, so a read from the device leaves Model, and
        // therefore what GetFeatureData saves, unchanged here.
        TempModel.DimmingInterface.Value = (int)data.Rows[0][FeatureSet.ComBox.DimmingInterface];
        TempModel.PhotocellOnLevel.Value = (int)data.Rows[0][FeatureSet.ComBox.PhotocellOnLevel];
        TempModel.IntelligentLuminaire.Value = (int)data.Rows[0][FeatureSet.ComBox.IntelligentLuminaire];
        TempModel.LampTechnology.Value = (int)data.Rows[0][FeatureSet.ComBox.LampTechnology];
        TempModel.PhotocellOffLevel.Value = (int)data.Rows[0][FeatureSet.ComBox.PhotocellOffLevel];
        TempModel.NumberOfDrivers.Value = (int)data.Rows[0][FeatureSet.ComBox.NumberOfDrivers];
        TempModel.LuxLumGain.Value = (int)data.Rows[0][FeatureSet.ComBox.LuxLumGain];
        TempModel.LampLifeTime.Value = (int)data.Rows[0][FeatureSet.ComBox.LampLifeTime];
        TempModel.NumberOfLamps.Value = (int)data.Rows[0][FeatureSet.ComBox.NumberOfLamps];
        TempModel.Switching.Value = (int)data.Rows[0][FeatureSet.ComBox.Switching];
    }

    #endregion IFileDataHandler Implementation

    #region Private Properties

    private ComBoxViewModelData Model
    {
        get
        {
            // Narrows the inherited Model to the ComBox type so the typed setting properties can
            // be reached; the cast throws if the base holds another type.
            return (ComBoxViewModelData)base.Model;
        }
    }

    /// <summary>
    /// Temporary Data Model which is loaded from the link.
    /// </summary>
    private ComBoxViewModelData TempModel
    {
        get
        {
            // Same narrowing for the model that HandleFeatureDataReceived fills from device
            // responses.
            return (ComBoxViewModelData)base.TempModel;
        }
    }

    #endregion Private Properties

    #region Private Methods

    /// <summary>
    /// Returns true if all values are available
    /// </summary>
    /// <returns></returns>
    private static bool AllValuesAreAvailable(FeatureData data)
    {
        // These ten names must stay in step with the items read in SetFeatureData, because a name
        // missing from this list would skip its check and the read could then throw.
        string[] valueNames = new string[]
            {
                FeatureSet.ComBox.DimmingInterface,
                FeatureSet.ComBox.PhotocellOnLevel,
                FeatureSet.ComBox.IntelligentLuminaire,
                FeatureSet.ComBox.LampTechnology,
                FeatureSet.ComBox.PhotocellOffLevel,
                FeatureSet.ComBox.NumberOfDrivers,
                FeatureSet.ComBox.LuxLumGain,
                FeatureSet.ComBox.LampLifeTime,
                FeatureSet.ComBox.NumberOfLamps,
                FeatureSet.ComBox.Switching
            };

        // The ContainsKey method group is tested against each name, and All stops at the first
        // missing one; for example, a file without Switching returns false after nine hits.
        return valueNames.All(data.ItemData.ContainsKey);
    }

    /// <summary>
    /// Used by ReadConfiguration; the cast to ComBoxScriptBase throws if Script is another script
    /// type, and ReadNode is passed on to the queued read.
    /// </summary>
    private void ReadValues()
    {
        ((ComBoxScriptBase)Script).QueueValuesRead(ReadNode);
    }

    #endregion Private Methods
}
