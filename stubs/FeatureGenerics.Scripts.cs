// Stand-in for the host program's FeatureGenerics.Scripts library: the base of the scripts that read
// and write a device's memory banks through an ICommunicationManager.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager _commManager;

        protected FeatureScript(ICommunicationManager commManager, object specialParameters)
        {
            _commManager = commManager;
        }

        /// <summary>
        /// The tables that the script fills, by feature name.
        /// </summary>
        public Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        internal FeatureDataHandlerBase DataHandler { get; set; }

        public DataTable GetData(string featureName)
        {
            return FeatureData[featureName];
        }

        public abstract List<ushort> UsedMemoryBanks();

        /// <summary>
        /// Runs the action at once, so actions run in the order queued; a finished read goes to the
        /// data handler.
        /// </summary>
        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            action();
            if (status == ReadWriteStatus.Read)
            {
                DataHandler?.HandleFeatureDataReceived(featureName);
            }
        }

        protected void ReadMemoryBank(ushort bank, byte address, byte length, Action<CommunicationMessage> handler, NetworkNode node)
        {
            handler(new CommunicationMessage { Addr = address, Data = _commManager.ReadMemoryBank(node, bank, address, length) });
        }

        protected void WriteMemoryBank(ushort bank, byte address, byte[] data, NetworkNode node)
        {
            _commManager.WriteMemoryBank(node, bank, address, data);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            _commManager.UnlockMemoryBank(node, bank);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            _commManager.LockMemoryBank(node, bank);
        }
    }
}
