/*
 * Tests both plug-ins against one in-memory luminaire. Join builds a handler on a fresh view model
 * and gives it a script over _luminaire and a node, the way Program joins them. The settings test
 * writes a full model, checks that TempModel matches it only after a read, and checks that the
 * bank is not left unlocked. The identification test writes ASCII text straight into bank 0x5300
 * and expects the read-only handler's read to return those strings.
 */
using System;
using System.Text;
using FeatureComBox;
using FeatureGenerics.Constants;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Luminaire;
using NetworkLayout;
using Utility;
using Xunit;

/// <summary>
/// Writing the settings to a luminaire and reading them and the identification back, through the
/// plug-ins' scripts and data handlers on one luminaire stand-in.
/// </summary>
public class ComBoxDeviceTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so every test starts with an empty
    /// luminaire.
    /// </summary>
    private readonly LuminaireStandIn _luminaire = new LuminaireStandIn();

    private FeatureDataHandlerBase Join(IFeaturePlugin plugin, string scriptId)
    {
        FeatureDataHandlerBase handler = plugin.GetDataHandler(plugin.GetViewModel(FeatureConstants.FeatureVersion1));
        handler.Script = plugin.GetScript(scriptId, _luminaire);
        handler.ReadNode = handler.WriteNode = new NetworkNode();
        return handler;
    }

    [Fact]
    public void WrittenSettingsReadBackEqual()
    {
        FeatureDataHandlerBase handler = Join(new FeatureComBox.FeatureComBox(), ScriptId.ReadComBox);
        var model = (ComBoxViewModel)handler.Model;
        model.DimmingInterface.Value = 2;
        model.IntelligentLuminaire.Value = (int)EIntelligentLuminaire.On;
        model.LampLifeTime.Value = 0x12345;
        model.LampTechnology.Value = 3;
        model.LuxLumGain.Value = 0x1234;
        model.NumberOfDrivers.Value = 4;
        model.NumberOfLamps.Value = 5;
        model.PhotocellOffLevel.Value = 80;
        model.PhotocellOnLevel.Value = 20;
        model.Switching.Value = (int)ESwitching.Bulk;

        handler.WriteConfiguration();
        // TempModel still holds the defaults cloned when the handler was built, so it differs
        // until ReadConfiguration fills it.
        Assert.False(handler.TempModel.EqualsViewModelFromDevice(model, false, true));
        handler.ReadConfiguration();

        Assert.True(handler.TempModel.EqualsViewModelFromDevice(model, false, true));
        ushort bank = handler.Script.UsedMemoryBanks()[0];
        // After WriteConfiguration the bank the script uses first is locked, so a direct write to
        // it throws.
        Assert.Throws<InvalidOperationException>(() => _luminaire.WriteMemoryBank(null, bank, 0, new byte[1]));
    }

    [Fact]
    public void IdentificationArrivesInTheReadOnlyTempModel()
    {
        const ushort bank = 0x5300;
        // The luminaire refuses writes to a locked bank, so the test unlocks it before placing the
        // identification without going through a plug-in.
        _luminaire.UnlockMemoryBank(null, bank);
        _luminaire.WriteMemoryBank(null, bank, 0x04, Encoding.ASCII.GetBytes("CT01"));
        _luminaire.WriteMemoryBank(null, bank, 0x21, Encoding.ASCII.GetBytes("91300012345"));
        _luminaire.WriteMemoryBank(null, bank, 0x31, Encoding.ASCII.GetBytes("LLC12345678"));
        _luminaire.WriteMemoryBank(null, bank, 0x52, Encoding.ASCII.GetBytes("SW 1.2.3"));
        _luminaire.WriteMemoryBank(null, bank, 0x6E, Encoding.ASCII.GetBytes("HW2 SW4.5.6"));

        FeatureDataHandlerBase handler = Join(new FeatureComBoxReadOnly(), ScriptIdReadOnly.ReadComBox);
        handler.ReadConfiguration();

        var read = (ComBoxReadOnlyViewModelData)handler.TempModel;
        Assert.Equal("CT01", read.CtcId.Value);
        Assert.Equal("91300012345", read.CommercialDesignation10Nc.Value);
        Assert.Equal("LLC12345678", read.CommercialDesignationLlc.Value);
        Assert.Equal("SW 1.2.3", read.SwVersion.Value);
        Assert.Equal("HW2 SW4.5.6", read.ModemHwSwVersion.Value);
    }
}
