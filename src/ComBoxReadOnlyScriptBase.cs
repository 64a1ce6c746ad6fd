/*
 * Base for device-info scripts. The constructor registers a table with five string columns under
 * the DeviceInfo key, QueueDeviceInfoRead empties that table and queues the subclass's
 * ExecuteCommandReadout, and AddDeviceInfoRow lets the subclass append results.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

abstract class ComBoxReadOnlyScriptBase : FeatureScript
{
  protected ComBoxReadOnlyScriptBase(ICommunicationManager commManager) : base(commManager, null)
  {
    DataTable featureTable = new DataTable(FeatureSet.ComBoxReadOnly.FeatureId);

    featureTable.Columns.Add(FeatureSet.ComBoxReadOnly.CtcId, typeof(string));
    featureTable.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignation10Nc, typeof(string));
    featureTable.Columns.Add(FeatureSet.ComBoxReadOnly.CommercialDesignationLlc, typeof(string));
    featureTable.Columns.Add(FeatureSet.ComBoxReadOnly.SwVersion, typeof(string));
    featureTable.Columns.Add(FeatureSet.ComBoxReadOnly.ModemHwSwVersion, typeof(string));
    FeatureData.Add(FeatureSet.ComBoxReadOnly.DeviceInfo, featureTable);
  }

  internal void QueueDeviceInfoRead(NetworkNode node)
  {
    // Rows from an earlier readout are dropped at the moment the new read is queued.
    FeatureData[FeatureSet.ComBoxReadOnly.DeviceInfo].Clear();
    QueueAction(() => ExecuteCommandReadout(node), FeatureSet.ComBoxReadOnly.DeviceInfo, ReadWriteStatus.Read, node);
  }

  protected void AddDeviceInfoRow(string ctcId, string commercialDesignation10Nc, string commercialDesignationLlc, string swVersion, string modemHwSwVersion)
  {
    // Values are positional and must follow the column order set in the constructor: CTC id, 10NC,
    // LLC, software version, modem version.
    FeatureData[FeatureSet.ComBoxReadOnly.DeviceInfo].Rows.Add(ctcId, commercialDesignation10Nc, commercialDesignationLlc, swVersion, modemHwSwVersion);
  }

  protected abstract void ExecuteCommandReadout(NetworkNode node);
}
