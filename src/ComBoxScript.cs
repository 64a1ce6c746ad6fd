using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using FeatureComBox;

internal class ComBoxScript : ComBoxScriptBase
{
    private int[] _values;

    public ComBoxScript(ICommunicationManager commManager)
        : base(commManager)
    {
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConstantLookup.cv(11) };
    }

    protected override void ReadValues(NetworkLayout.NetworkNode node)
    {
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
        ReadMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(28)), ((byte)ConstantLookup.cv(3)), HandleValuesMessage, node);
    }

    protected override void WriteValues(int[] values, NetworkLayout.NetworkNode node)
    {
        Byte[] data = new Byte[ConstantLookup.cv(4)];
        Byte[] maskData = new Byte[ConstantLookup.cv(3)];
        int macValue = values[ConstantLookup.cv(3)];
        data[ConstantLookup.cv(0)] = (byte)(macValue >> ConstantLookup.cv(14));
        data[ConstantLookup.cv(1)] = (byte)(macValue >> ConstantLookup.cv(9));
        data[ConstantLookup.cv(3)] = (byte)macValue;
        int maskValue = values[ConstantLookup.cv(5)];
        maskData[ConstantLookup.cv(0)] = (byte)(maskValue >> ConstantLookup.cv(9));
        maskData[ConstantLookup.cv(1)] = (byte)maskValue;

        UnlockMemoryBank(((UInt16)ConstantLookup.cv(11)), node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(19)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(1)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(20)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(10)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(21)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(9)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(22)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(8)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(23)), data, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(24)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(0)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(25)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(6)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(26)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(7)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(27)), new Byte[1] { Convert.ToByte(values[ConstantLookup.cv(4)]) }, node);
        WriteMemoryBank(((UInt16)ConstantLookup.cv(11)), ((byte)ConstantLookup.cv(28)), maskData, node);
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
            _values[index] = -1;
        }
    }
}
