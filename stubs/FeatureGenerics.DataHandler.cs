// Stand-in for the host program's FeatureGenerics.DataHandler library: the feature data of a
// configuration file, and the base of the handlers that join a view model to files and to a device.
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility.Types;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// One feature's part of a configuration file: its header and its items by name.
    /// </summary>
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
        }

        public string FeatureId { get; }

        public int? FeatureIdExtension { get; }

        public int FeatureVersion { get; }

        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }

        public DataTable FeatureData { get; set; }
    }

    public interface IFileDataHandler
    {
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);

        FeatureData GetFeatureData(bool allowSaving);

        bool IsDataValidForSaving();
    }

    /// <summary>
    /// Joins a feature's view model to its script. Device reads land in TempModel, a clone of Model.
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        private FeatureScript _script;

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, FeatureDescriptor descriptor)
        {
            Model = viewModel;
            TempModel = (FeatureViewModel)viewModel?.Clone();
            FeatureId = descriptor.FeatureId;
        }

        /// <summary>
        /// Raised with a message and its details for the host to show.
        /// </summary>
        public event Action<string, string> ErrorMessage;

        public FeatureViewModel Model { get; }

        public FeatureViewModel TempModel { get; }

        public string FeatureId { get; }

        /// <summary>
        /// The script that reaches the device; the host sets it, and the script's finished reads come
        /// back to this handler.
        /// </summary>
        public FeatureScript Script
        {
            get => _script;
            set
            {
                _script = value;
                if (value != null)
                {
                    value.DataHandler = this;
                }
            }
        }

        public NetworkNode ReadNode { get; set; }

        public NetworkNode WriteNode { get; set; }

        public abstract void ReadConfiguration();

        public virtual void WriteConfiguration()
        {
        }

        public abstract void HandleFeatureDataReceived(string featureName);

        protected void InvokeErrorMessage(string message, string details)
        {
            ErrorMessage?.Invoke(message, details);
        }

        protected void ExecuteReadWriteFunction(Action function, string featureName)
        {
            function();
        }
    }
}
