/*
 * Tests the file side of the ComBox plug-ins with no luminaire. Join pairs a plug-in's view model
 * with its data handler as the host does and records each error message the handler raises in
 * _errors, so the tests can count them. The tests cover validating a new model, a save and load
 * round trip, a file lacking an item, saving an invalid model, and the read-only feature.
 */
using System.Collections.Generic;
using FeatureComBox;
using FeatureGenerics.Constants;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

/// <summary>
/// New settings, validation, and saving to and loading from configuration files, through the
/// plug-ins as the host joins them.
/// </summary>
public class ComBoxFileTests
{
    /// <summary>
    /// Fresh for each test, because xUnit makes a new instance of the class per test.
    /// </summary>
    private readonly List<string> _errors = new List<string>();

    private (ComBoxViewModel Model, IFileDataHandler Handler) Join(IFeaturePlugin plugin)
    {
        FeatureViewModel model = plugin.GetViewModel(FeatureConstants.FeatureVersion1);
        FeatureDataHandlerBase handler = plugin.GetDataHandler(model);
        handler.ErrorMessage += (message, details) => _errors.Add(message);
        // The read-only test does not use Join; it builds its own pair, since that model is not
        // cast to ComBoxViewModel here.
        return (model as ComBoxViewModel, (IFileDataHandler)handler);
    }

    [Fact]
    public void NewModelIsValidAndSwitchingOutsideTheOptionsIsNot()
    {
        var (model, _) = Join(new FeatureComBox.FeatureComBox());
        model.Validate();
        Assert.True(model.IsValid);

        // 7 lies outside the three ESwitching values 0 to 2, so Validate marks Switching
        // OutOfRange.
        model.Switching.Value = 7;
        model.Validate();
        Assert.False(model.IsValid);
        Assert.Equal(ParameterStatus.OutOfRange, model.Switching.Status);
    }

    [Fact]
    public void SavedSettingsLoadBackEqualUnlessLoadingConfigurationIsNotAllowed()
    {
        var (source, sourceHandler) = Join(new FeatureComBox.FeatureComBox());
        source.Switching.Value = (int)ESwitching.Phase;
        source.LampLifeTime.Value = 100000;
        FeatureData data = sourceHandler.GetFeatureData(true);

        var (target, targetHandler) = Join(new FeatureComBox.FeatureComBox());
        // With both flags true, the returned model carries the file's values, here Switching 2
        // (Phase) and LampLifeTime 100000, while target itself stays at its defaults.
        FeatureViewModel loaded = targetHandler.SetFeatureData(data, true, true);
        Assert.True(loaded.IsValid);
        Assert.True(loaded.EqualsViewModelFromDevice(source, false, true));
        Assert.False(target.EqualsViewModelFromDevice(source, false, true));

        // With allowLoadingConfiguration false the file's values are not taken, so the result
        // still equals target's defaults.
        FeatureViewModel kept = targetHandler.SetFeatureData(data, true, false);
        Assert.True(kept.EqualsViewModelFromDevice(target, false, true));

        var notices = new List<bool>();
        target.ViewModelChanged += notices.Add;
        // Copy changes at least Switching and LampLifeTime. A Value setter raises ValueChanged
        // only on a real change, and the model must pass that on as ViewModelChanged(true).
        target.Copy(loaded);
        Assert.Contains(true, notices);
        Assert.Empty(_errors);
    }

    [Fact]
    public void FileLackingAnItemIsRefused()
    {
        var (_, handler) = Join(new FeatureComBox.FeatureComBox());
        FeatureData data = handler.GetFeatureData(true);
        data.ItemData.Remove(FeatureSet.ComBox.LuxLumGain);

        // Lacking one item, the load returns null and raises exactly one error.
        Assert.Null(handler.SetFeatureData(data, true, true));
        Assert.Single(_errors);
    }

    [Fact]
    public void InvalidModelSavesNoItems()
    {
        var (model, handler) = Join(new FeatureComBox.FeatureComBox());
        // 256 is outside PhotocellOnLevel's range, so after Validate the data can't be saved.
        // GetFeatureData then gives a header without items and raises one error.
        model.PhotocellOnLevel.Value = 256;
        model.Validate();

        Assert.False(handler.IsDataValidForSaving());
        Assert.Empty(handler.GetFeatureData(true).ItemData);
        Assert.Single(_errors);
    }

    [Fact]
    public void ReadOnlyFeatureSavesOnlyItsHeaderAndLoadsNothing()
    {
        IFeaturePlugin plugin = new FeatureComBoxReadOnly();
        FeatureViewModel model = plugin.GetViewModel(FeatureConstants.FeatureVersion1);
        var handler = (IFileDataHandler)plugin.GetDataHandler(model);
        ((ComBoxReadOnlyViewModel)model).CtcId.Value = "1234";

        FeatureData data = handler.GetFeatureData(true);
        Assert.Equal(FeatureSet.ComBoxReadOnly.FeatureId, data.FeatureId);
        // The header names the read-only feature, but the CtcId value set above is not written as
        // an item.
        Assert.Empty(data.ItemData);

        FeatureViewModel loaded = handler.SetFeatureData(data, true, true);
        Assert.True(loaded.EqualsViewModelFromDevice(model, false, true));
    }
}
