/*
 * Base for scripts that read and write ten integer settings of a device. The constructor registers
 * one table with ten int columns under the Values key. QueueValuesRead clears that table and
 * queues ReadValues, while QueueValuesWrite queues WriteValues with the given array. Subclasses
 * supply the read, write and reply handling, and they append results through AddValuesRow.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;
using Utility.Types;

abstract class ComBoxScriptBase : FeatureScript
{
  protected ComBoxScriptBase(ICommunicationManager commManager) : base(commManager, null)
  {
    DataTable featureTable = new DataTable(FeatureSet.ComBox.Values);

    featureTable.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.IntelligentLuminaire, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(int));
    featureTable.Columns.Add(FeatureSet.ComBox.Switching, typeof(int));
    FeatureData.Add(FeatureSet.ComBox.Values, featureTable);
  }

  protected abstract void ReadValues(NetworkNode node);

  protected abstract void WriteValues(int[] values, NetworkNode node);

  protected abstract void HandleValuesMessage(CommLayerInterface.CommunicationMessage message);

  internal void QueueValuesRead(NetworkNode node)
  {
    FeatureData[FeatureSet.ComBox.Values].Clear();
    QueueAction(() => ReadValues(node), FeatureSet.ComBox.Values, ReadWriteStatus.Read, node);
  }

  /// <summary>
  /// Unlike the read path, the table is not cleared here, so rows from the last read stay in place.
  /// </summary>
  internal void QueueValuesWrite(int[] values, NetworkNode node)
  {
    QueueAction(() => WriteValues(values, node), FeatureSet.ComBox.Values, ReadWriteStatus.Write, node);
  }

  /// <summary>
  /// Entries map by position to the columns in constructor order, from index 0 DimmingInterface
  /// through index 9 Switching. An array shorter than ten throws IndexOutOfRangeException, and
  /// entries past index 9 are ignored.
  /// </summary>
  protected void AddValuesRow(int[] values)
  {
    FeatureData[FeatureSet.ComBox.Values].Rows.Add(
      values[0],
      values[1],
      values[2],
      values[3],
      values[4],
      values[5],
      values[6],
      values[7],
      values[8],
      values[9]);
  }
}
