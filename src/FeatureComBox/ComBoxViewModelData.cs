using System.Collections.Generic;
using System.Linq;

using FeatureGenerics;
using FeatureGenerics.Constants;
using FeatureGenerics.ViewModel;

namespace FeatureComBox
{
  /// <summary>
  /// View model data with the parameters for combox.
  /// </summary>
  public class ComBoxViewModelData : FeatureViewModel
  {
    /// <summary>
    /// Constructor for creating a view model for communication box.
    /// </summary>
    /// <param name="featureId">Feature ID for the view model.</param>
    /// <param name="readableName">Readable name for the view model.</param>
    /// <param name="featureVersion">Feature version for the view model.</param>
    /// <param name="featureIdExtension">Feature ID extension for the view model.</param>
    public ComBoxViewModelData(string featureId, string readableName, int featureVersion = FeatureConstants.FeatureVersion1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      InitializeParameterDictionary();
      // Must run after InitializeParameterDictionary, because the typed parameter properties read
      // from Parameters and would fail on an empty dictionary.
      SetDefaultMinMaxValues();

      // This feature exposes no enable flag of its own.
      HasEnabled = false;

      // Both validation delegates point at ComBoxModelValidator, so checking and correcting a
      // model follow the same rules.
      ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
      CorrectModelDelegate = ComBoxModelValidator.Validate;
    }

    /// <summary>
    /// Constructor for creating a view model for communication box.
    /// </summary>
    /// <param name="model">View model to be duplicated.</param>
    public ComBoxViewModelData(ComBoxViewModelData model)
      : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
    {
      // The copy constructor sets the same delegates as the main constructor, so a clone validates
      // the same way as the model it was taken from.
      ValidateModelDelegate = ComBoxModelValidator.ValidateModel;
      CorrectModelDelegate = ComBoxModelValidator.Validate;

      // The dictionary must exist before Copy, which fills these parameters from the source model.
      // Defaults are not set here because Copy overwrites them.
      InitializeParameterDictionary();
      Copy(model);
    }

    /// <summary>
    /// Gets the intelligent luminaire parameter.
    /// </summary>
    public Parameter<int> IntelligentLuminaire => ((Parameter<int>)Parameters[ParameterNames.IntelligentLuminaireKey]);

    /// <summary>
    /// Gets the switching parameter
    /// </summary>
    public Parameter<int> Switching => ((Parameter<int>)Parameters[ParameterNames.SwitchingKey]);

    /// <summary>
    /// Gets the photocell on level parameter.
    /// </summary>
    public Parameter<int> PhotocellOnLevel => ((Parameter<int>)Parameters[ParameterNames.PhotocellOnLevelKey]);

    /// <summary>
    /// Gets the photocell off level parameter.
    /// </summary>
    public Parameter<int> PhotocellOffLevel => ((Parameter<int>)Parameters[ParameterNames.PhotocellOffLevelKey]);

    /// <summary>
    /// Gets the lamp lifetime parameter.
    /// </summary>
    public Parameter<int> LampLifeTime => ((Parameter<int>)Parameters[ParameterNames.LampLifeTimeKey]);

    /// <summary>
    /// Gets the dimming interface parameter
    /// </summary>
    public Parameter<int> DimmingInterface => ((Parameter<int>)Parameters[ParameterNames.DimmingInterfaceKey]);

    /// <summary>
    /// Gets the number of drivers.
    /// </summary>
    public Parameter<int> NumberOfDrivers => ((Parameter<int>)Parameters[ParameterNames.NumberOfDriversKey]);

    /// <summary>
    /// Gets the number of lamps.
    /// </summary>
    public Parameter<int> NumberOfLamps => ((Parameter<int>)Parameters[ParameterNames.NumberOfLampsKey]);

    /// <summary>
    /// Gets the lamp technology.
    /// </summary>
    public Parameter<int> LampTechnology => ((Parameter<int>)Parameters[ParameterNames.LampTechnologyKey]);

    /// <summary>
    /// Gets the LuxLumGain parameter.
    /// </summary>
    public Parameter<int> LuxLumGain => ((Parameter<int>)Parameters[ParameterNames.LuxLumGainKey]);

    /// <summary>
    /// Creates a clone of current view model.
    /// </summary>
    /// <returns>Clone created from current view model.</returns>
    public override object Clone()
    {
      // The clone goes through the copy constructor, so it gets its own parameter dictionary
      // filled from this model.
      return new ComBoxViewModelData(this);
    }

    /// <summary>
    /// Copies everything from given model to current view model.
    /// </summary>
    /// <param name="model">Model to be copied.</param>
    public override void Copy(FeatureViewModel model)
    {
      base.Copy(model);
      // Raised without notification to dependents (false) after the base copy; the derived view
      // model raises it again with the default.
      InvokeViewModelChanged(false);
    }

    /// <summary>
    /// Checks whether a view model equals this model.
    /// </summary>
    /// <param name="other">View model to be checked.</param>
    /// <param name="compareEnable">Should the enable parameters be compared? Masked parameters aren't included regardless.</param>
    /// <param name="compareConfiguration">Should the configurations be compared? Masked parameters aren't included regardless.</param>
    /// <returns>True if configuration of the given view model equals the configuration of this view model.</returns>
    public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
    {
      // Any model that is not combox data, null included, counts as unequal before parameters are
      // compared.
      var viewModel = other as ComBoxViewModelData;
      if (viewModel == null)
      {
        return false;
      }

      return EqualsWithParams(other, compareEnable, compareConfiguration);
    }

    /// <summary>
    /// Initializes the dictionary for the parameters. Also fills the dictionary.
    /// </summary>
    public sealed override void InitializeParameterDictionary()
    {
      // Create dictionary for parameters.
      var parameters = new Dictionary<string, Parameter>
                       {
                         { ParameterNames.IntelligentLuminaireKey, new Parameter<int>(ParameterNames.IntelligentLuminaireKey, Strings.IntelligentLuminaireLabel) },
                         { ParameterNames.SwitchingKey, new Parameter<int>(ParameterNames.SwitchingKey, Strings.SwitchingLabel) },
                         { ParameterNames.PhotocellOnLevelKey, new Parameter<int>(ParameterNames.PhotocellOnLevelKey, Strings.PhotocellOnLevelLabel) { Unit = FeatureGenericStrings.ViewModel_Lux } },
                         { ParameterNames.PhotocellOffLevelKey, new Parameter<int>(ParameterNames.PhotocellOffLevelKey, Strings.PhotocellOffLevelLabel) { Unit = FeatureGenericStrings.ViewModel_Lux } },
                         { ParameterNames.LampLifeTimeKey, new Parameter<int>(ParameterNames.LampLifeTimeKey, Strings.LampLifeTimeLabel) { Unit = FeatureGenericStrings.ViewModel_Hours } },
                         { ParameterNames.DimmingInterfaceKey, new Parameter<int>(ParameterNames.DimmingInterfaceKey, Strings.DimmingInterfaceLabel) },
                         { ParameterNames.NumberOfDriversKey, new Parameter<int>(ParameterNames.NumberOfDriversKey, Strings.NumberOfDriversLabel) },
                         { ParameterNames.NumberOfLampsKey, new Parameter<int>(ParameterNames.NumberOfLampsKey, Strings.NumberOfLampsLabel) },
                         { ParameterNames.LampTechnologyKey, new Parameter<int>(ParameterNames.LampTechnologyKey, Strings.LampTechnologyLabel) },
                         { ParameterNames.LuxLumGainKey, new Parameter<int>(ParameterNames.LuxLumGainKey, Strings.LuxLumGainLabel) }
                       };

      // Sets parameters.
      Parameters = parameters;
    }

    /// <summary>
    /// Fulfill the min, max and default values.
    /// </summary>
    private void SetDefaultMinMaxValues()
    {
      // The range spans the EIntelligentLuminaire values from Off to On, and the default is Off.
      IntelligentLuminaire.Min = (int)EIntelligentLuminaire.Off;
      IntelligentLuminaire.Max = (int)EIntelligentLuminaire.On;
      IntelligentLuminaire.Value = (int)EIntelligentLuminaire.Off;

      // Min and Max come from the switching option keys. This assumes the enumeration values are
      // contiguous, so every value in the range has a name. The default is the first key in the
      // initializer, Standard.
      Switching.Min = ComBoxViewModelDefaults.SwitchingOptions.Keys.Min();
      Switching.Max = ComBoxViewModelDefaults.SwitchingOptions.Keys.Max();
      Switching.Value = ComBoxViewModelDefaults.SwitchingOptions.Keys.First();

      // The on and off levels share the same range but take different defaults.
      PhotocellOnLevel.Min = 0;
      PhotocellOnLevel.Max = ConstantTable.cv(29);
      PhotocellOnLevel.Value = ConstantTable.cv(30);

      PhotocellOffLevel.Min = 0;
      PhotocellOffLevel.Max = ConstantTable.cv(29);
      PhotocellOffLevel.Value = ConstantTable.cv(31);

      // A lamp life of 0 hours is both the minimum and the default.
      LampLifeTime.Min = 0;
      LampLifeTime.Max = ConstantTable.cv(32);
      LampLifeTime.Value = 0;

      DimmingInterface.Min = 0;
      DimmingInterface.Max = ConstantTable.cv(3);
      DimmingInterface.Value = 0;

      // A luminaire always has at least one driver and one lamp, so both the minimum and the
      // default are 1, not 0.
      NumberOfDrivers.Min = 1;
      NumberOfDrivers.Max = ConstantTable.cv(29);
      NumberOfDrivers.Value = 1;

      NumberOfLamps.Min = 1;
      NumberOfLamps.Max = ConstantTable.cv(29);
      NumberOfLamps.Value = 1;

      LampTechnology.Min = 0;
      LampTechnology.Max = ConstantTable.cv(29);
      LampTechnology.Value = 0;

      LuxLumGain.Min = 0;
      LuxLumGain.Max = ConstantTable.cv(33);
      LuxLumGain.Value = ConstantTable.cv(34);
    }

    /// <summary>
    /// Keys for the parameter dictionary.
    /// </summary>
    private static class ParameterNames
    {
      /// <summary>
      /// Get a key for intelligent luminaire parameter.
      /// </summary>
      public static string IntelligentLuminaireKey => "IntelligentLuminaire";

      /// <summary>
      /// Get a key for switching parameter.
      /// </summary>
      public static string SwitchingKey => "Switching";

      /// <summary>
      /// Get a key for photocell on level parameter.
      /// </summary>
      public static string PhotocellOnLevelKey => "PhotocellOnLevel";

      /// <summary>
      /// Get a key for photocell off level parameter.
      /// </summary>
      public static string PhotocellOffLevelKey => "PhotocellOffLevel";

      /// <summary>
      /// Get a key for lamp life time parameter.
      /// </summary>
      public static string LampLifeTimeKey => "LampLifeTime";

      /// <summary>
      /// Get a key for dimming interface parameter.
      /// </summary>
      public static string DimmingInterfaceKey => "DimmingInterface";

      /// <summary>
      /// Get a key for number of driver parameter.
      /// </summary>
      public static string NumberOfDriversKey => "NumberOfDrivers";

      /// <summary>
      /// Get a key for number of lamps parameter.
      /// </summary>
      public static string NumberOfLampsKey => "NumberOfLamps";

      /// <summary>
      /// Get a key for lamp technology parameter.
      /// </summary>
      public static string LampTechnologyKey => "LampTechnology";

      /// <summary>
      /// Get a key for lux/lum gain parameter.
      /// </summary>
      public static string LuxLumGainKey => "LuxLumGain";

    }
  }
}
