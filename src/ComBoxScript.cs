using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using FeatureComBox;

/// <summary>
/// Reads and writes the ComBox settings in one memory bank. ReadValues, WriteValues and
/// HandleValuesMessage share the same address and slot pairs, so a change to one must go to all
/// three.
/// </summary>
internal class ComBoxScript : ComBoxScriptBase
{
    private int[] _values;

    public ComBoxScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // One slot per ComBoxParameters name; every slot index used below must stay under that
        // count.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConstantLookup.cv(11) };
    }

    protected override void ReadValues(NetworkLayout.NetworkNode node)
    {
        // Slots start at -1, so a value whose reply never comes stays -1 instead of keeping the
        // last read.
        ResetValues();
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(19)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(20)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(21)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(22)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(23)), ((byte)ConstantLookup.cv(4)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(24)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(25)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(26)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(27)), ((byte)ConstantLookup.cv(1)), HandleValuesMessage, node);
        // The reply for this address adds the row, so this read stays last, after the other slots
        // are requested.
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(28)), ((byte)ConstantLookup.cv(3)), HandleValuesMessage, node);
    }

    protected override void WriteValues(int[] values, NetworkLayout.NetworkNode node)
    {
        Byte[] lampLifeTimeData = new Byte[ConstantLookup.cv(4)];
        Byte[] luxLumGainData = new Byte[ConstantLookup.cv(3)];
        int lampLifeTime = values[ConstantLookup.cv(3)];
        // The shifts here must match those in HandleValuesMessage, or a value read back differs
        // from the one written; a (byte) cast keeps only the low eight bits of each part.
        lampLifeTimeData[ConstantLookup.cv(0)] = (byte)(lampLifeTime >> ConstantLookup.cv(14));
        lampLifeTimeData[ConstantLookup.cv(1)] = (byte)(lampLifeTime >> ConstantLookup.cv(9));
        lampLifeTimeData[ConstantLookup.cv(3)] = (byte)lampLifeTime;
        int luxLumGain = values[ConstantLookup.cv(5)];
        luxLumGainData[ConstantLookup.cv(0)] = (byte)(luxLumGain >> ConstantLookup.cv(9));
        luxLumGainData[ConstantLookup.cv(1)] = (byte)luxLumGain;

        UnlockMemoryBank(((UInt16)ConstantLookup.cv(11)), node);
        // Convert.ToByte throws OverflowException outside 0 to 255, so a slot of -1 or a level
        // such as 256 stops the writes here.
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(19)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(1)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(20)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(10)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(21)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(9)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(22)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(8)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(23)), lampLifeTimeData, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(24)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(0)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(25)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(6)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(26)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(7)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(27)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(4)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(28)), luxLumGainData, node);
        LockMemoryBank(((UInt16)ConstantLookup.cv(11)), node);
    }

    protected override void HandleValuesMessage(CommunicationMessage message)
    {
        if (message.Addr == ConstantLookup.cv(19))
        {
            _values[ConstantLookup.cv(1)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(20))
        {
            _values[ConstantLookup.cv(10)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(21))
        {
            _values[ConstantLookup.cv(9)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(22))
        {
            _values[ConstantLookup.cv(8)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(23))
        {
            _values[ConstantLookup.cv(3)] = (message.Data[ConstantLookup.cv(0)] << ConstantLookup.cv(14)) | (message.Data[ConstantLookup.cv(1)] << ConstantLookup.cv(9)) | message.Data[ConstantLookup.cv(3)];
        }
        else if (message.Addr == ConstantLookup.cv(24))
        {
            _values[ConstantLookup.cv(0)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(25))
        {
            _values[ConstantLookup.cv(6)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(26))
        {
            _values[ConstantLookup.cv(7)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(27))
        {
            _values[ConstantLookup.cv(4)] = message.Data[ConstantLookup.cv(0)];
        }
        else if (message.Addr == ConstantLookup.cv(28))
        {
            _values[ConstantLookup.cv(5)] = (message.Data[ConstantLookup.cv(0)] << ConstantLookup.cv(9)) | message.Data[ConstantLookup.cv(1)];
            AddValuesRow(_values);
        }
    }

    private void ResetValues()
    {
        for (int index = ConstantLookup.cv(0); index < _values.Length; index += ConstantLookup.cv(1))
        {
            // A byte from a message is never negative, so in a single-byte slot -1 can only mean
            // not read.
            _values[index] = -1;
        }
    }
}
