/*
 * Runs one of three commands against the ComBox settings and identification. "new" saves the
 * default settings as a configuration file. "write" loads a configuration, validates it, writes it
 * to the luminaire, reads it back to compare, and saves the luminaire file. "read" prints the
 * values of both features and can also save the settings. SaveConfiguration and LoadConfiguration
 * turn FeatureData into a DataSet XML file and back. The exit code is 0 on success, 1 for settings
 * that can't be loaded, are invalid or differ after writing, and 2 for wrong arguments.
 */
using System;
using System.Data;
using System.Linq;
using FeatureComBox;
using FeatureGenerics.Constants;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Luminaire;
using NetworkLayout;
using Utility;

/// <summary>
/// Does the host program's part for both ComBox plug-ins: creates their view models, data handlers
/// and scripts, joins them to a luminaire stand-in loaded from a file, and shows the handlers' errors.
/// </summary>
public static class Program
{
    private const string Usage = "usage: new CONFIG | write LUMINAIRE CONFIG | read LUMINAIRE [CONFIG]";

    public static int Main(string[] args)
    {
        var comBox = new FeatureComBox.FeatureComBox();
        // comBoxModel is the model this handler is built on. Its base clones it into TempModel,
        // and the Copy calls below fill comBoxModel before writing or saving.
        var comBoxModel = (ComBoxViewModel)comBox.GetViewModel(FeatureConstants.FeatureVersion1);
        FeatureDataHandlerBase comBoxHandler = comBox.GetDataHandler(comBoxModel);
        var readOnly = new FeatureComBoxReadOnly();
        FeatureDataHandlerBase readOnlyHandler = readOnly.GetDataHandler(readOnly.GetViewModel(FeatureConstants.FeatureVersion1));
        comBoxHandler.ErrorMessage += ShowError;
        readOnlyHandler.ErrorMessage += ShowError;

        string command = args.FirstOrDefault();
        if (command == "new" && args.Length == 2)
        {
            SaveConfiguration(args[1], ((IFileDataHandler)comBoxHandler).GetFeatureData(true));
            return 0;
        }

        // Only "write LUMINAIRE CONFIG" (three arguments) and "read LUMINAIRE" with an optional
        // CONFIG pass this check. No arguments at all makes command null, so that case also prints
        // the usage and returns 2.
        if (!(command == "write" && args.Length == 3) && !(command == "read" && (args.Length == 2 || args.Length == 3)))
        {
            Console.Error.WriteLine(Usage);
            return 2;
        }

        LuminaireStandIn luminaire = LuminaireStandIn.Load(args[1]);
        var node = new NetworkNode();
        // Both scripts talk to the same luminaire. Setting Script also sets the script's
        // DataHandler back to this handler, so the script's finished reads reach the handler.
        comBoxHandler.Script = comBox.GetScript(ScriptId.ReadComBox, luminaire);
        readOnlyHandler.Script = readOnly.GetScript(ScriptIdReadOnly.ReadComBox, luminaire);
        // Main only reads the read-only handler, so it gets just a ReadNode. One node serves every
        // handler.
        comBoxHandler.ReadNode = comBoxHandler.WriteNode = readOnlyHandler.ReadNode = node;

        if (command == "write")
        {
            // Both flags allow loading. A null result means the file was refused, for example when
            // an item is missing, and the handler has already raised an error that ShowError
            // printed.
            FeatureViewModel loaded = ((IFileDataHandler)comBoxHandler).SetFeatureData(LoadConfiguration(args[2]), true, true);
            if (loaded == null)
            {
                return 1;
            }

            if (!loaded.IsValid)
            {
                foreach (Parameter parameter in loaded.Parameters.Values.Where(parameter => parameter.Status != ParameterStatus.Valid))
                {
                    // TrimEnd drops the trailing space when StatusMessage is null or empty.
                    Console.WriteLine($"{parameter.Label}: {parameter.Status} {parameter.StatusMessage}".TrimEnd());
                }

                return 1;
            }

            comBoxModel.Copy(loaded);
            comBoxHandler.WriteConfiguration();
            // The read-back lands in TempModel. Only configuration values are compared
            // (compareEnable false, compareConfiguration true).
            comBoxHandler.ReadConfiguration();
            bool equal = comBoxHandler.TempModel.EqualsViewModelFromDevice(comBoxModel, false, true);
            Console.WriteLine(equal ? "The luminaire now equals the configuration." : "The luminaire differs from the configuration.");
            // The luminaire file is saved even when the values differ, so a partial write is kept.
            luminaire.Save(args[1]);
            return equal ? 0 : 1;
        }

        comBoxHandler.ReadConfiguration();
        readOnlyHandler.ReadConfiguration();
        foreach (Parameter parameter in comBoxHandler.TempModel.Parameters.Values.Concat(readOnlyHandler.TempModel.Parameters.Values))
        {
            Console.WriteLine($"{parameter.Label}: {parameter.ObjectValue} {parameter.Unit}".TrimEnd());
        }

        if (args.Length == 3)
        {
            // The read values are copied into comBoxModel so that the saved file holds what was
            // just read rather than the defaults.
            comBoxModel.Copy(comBoxHandler.TempModel);
            SaveConfiguration(args[2], ((IFileDataHandler)comBoxHandler).GetFeatureData(true));
        }

        return 0;
    }

    private static void ShowError(string message, string details)
    {
        // A null details argument prints the message alone.
        Console.Error.WriteLine(details == null ? message : $"{message} {details}");
    }

    /// <summary>
    /// Writes the items as a DataSet with one table per item, with its schema, so the column types stay.
    /// </summary>
    private static void SaveConfiguration(string path, FeatureData data)
    {
        // The DataSet is named by FeatureId, and LoadConfiguration reads that name back as the
        // feature ID.
        var dataSet = new DataSet(data.FeatureId);
        foreach (FeatureItemData item in data.ItemData.Values)
        {
            dataSet.Tables.Add(item.FeatureData);
        }

        dataSet.WriteXml(path, XmlWriteMode.WriteSchema);
    }

    private static FeatureData LoadConfiguration(string path)
    {
        var dataSet = new DataSet();
        dataSet.ReadXml(path, XmlReadMode.ReadSchema);
        // The extension is left null and version 1 is assumed, whatever the file held.
        var data = new FeatureData(dataSet.DataSetName, null, FeatureConstants.FeatureVersion1);
        // The schema names every table; an item is in the file when its table holds rows.
        foreach (DataTable table in dataSet.Tables.Cast<DataTable>().Where(table => table.Rows.Count > 0))
        {
            // Tables are keyed by their names, which must match the item names the handler
            // expects. An empty table is left out, so the handler sees that item as missing and
            // refuses the data.
            data.ItemData.Add(table.TableName, new FeatureItemData { ItemName = table.TableName, FeatureData = table });
        }

        return data;
    }
}
