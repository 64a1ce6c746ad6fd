/*
 * Holds the five read-only device-info strings as Parameter<string> entries in a dictionary with
 * fixed keys, and typed properties look each entry up by its key. The public constructor builds
 * the dictionary, turns enabling off and sets every value to the empty string. The private copy
 * constructor, used by Clone, builds a fresh dictionary and fills it from the source through
 * base.Copy. Equality against device data first requires the other model to be of this type.
 */
using FeatureGenerics.Constants;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureComBox
{
  public class ComBoxReadOnlyViewModelData : FeatureViewModel
  {
    /// <summary>
    /// Each key is used both to build the dictionary and to look entries up, so the two match, and
    /// the key is also passed as the parameter's name.
    /// </summary>
    private static class ParameterKeys
    {
      public static string CtcIdKey => "CtcId";
      public static string CommercialDesignation10NcKey => "CommercialDesignation10Nc";
      public static string CommercialDesignationLlcKey => "CommercialDesignationLlc";
      public static string SwVersionKey => "SwVersion";
      public static string ModemHwSwVersionKey => "ModemHwSwVersion";
    }

    /// <summary>CTC identifier</summary>
    public Parameter<string> CtcId => (Parameter<string>)Parameters[ParameterKeys.CtcIdKey];
    /// <summary>Commercial designation 10NC</summary>
    public Parameter<string> CommercialDesignation10Nc => (Parameter<string>)Parameters[ParameterKeys.CommercialDesignation10NcKey];
    /// <summary>Commercial designation LLC</summary>
    public Parameter<string> CommercialDesignationLlc => (Parameter<string>)Parameters[ParameterKeys.CommercialDesignationLlcKey];
    /// <summary>Sw version</summary>
    public Parameter<string> SwVersion => (Parameter<string>)Parameters[ParameterKeys.SwVersionKey];
    /// <summary>Modem hw sw version</summary>
    public Parameter<string> ModemHwSwVersion => (Parameter<string>)Parameters[ParameterKeys.ModemHwSwVersionKey];

    public ComBoxReadOnlyViewModelData(string featureId, string readableName, int featureVersion = FeatureConstants.FeatureVersion1, int? featureIdExtension = null)
      : base(featureId, readableName, featureVersion, featureIdExtension)
    {
      InitializeParameterDictionary();
      SetDefaultValues();
    }

    /// <summary>
    /// Skips SetDefaultValues; the dictionary is rebuilt first, and base.Copy then takes the values
    /// from the source model.
    /// </summary>
    private ComBoxReadOnlyViewModelData(ComBoxReadOnlyViewModelData model)
      : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
    {
      InitializeParameterDictionary();
      base.Copy(model);
    }

    public override object Clone()
    {
      return new ComBoxReadOnlyViewModelData(this);
    }

    /// <summary>
    /// ComBoxReadOnlyViewModel calls this from its own Copy, then raises a further notification
    /// without an argument.
    /// </summary>
    public override void Copy(FeatureViewModel model)
    {
      base.Copy(model);
      InvokeViewModelChanged(false);
    }

    /// <summary>
    /// Returns false for null or any object that is not this type or a subclass; otherwise the
    /// comparison is left to EqualsWithParams with the same flags.
    /// </summary>
    public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
    {
      ComBoxReadOnlyViewModelData comboxReadOnlyOther = other as ComBoxReadOnlyViewModelData;

      if (comboxReadOnlyOther == null)
      {
        return false;
      }

      return EqualsWithParams(other, compareEnable, compareConfiguration);
    }

    /// <summary>
    /// Both constructors call this virtual member, and because it is sealed a subclass cannot
    /// override it. Each call assigns a new dictionary, so earlier entries and their values are
    /// dropped.
    /// </summary>
    public sealed override void InitializeParameterDictionary()
    {
      Parameters = new Dictionary<string, Parameter>
      {
        { ParameterKeys.CtcIdKey, new Parameter<string>(ParameterKeys.CtcIdKey, Strings.CtcIdLabel) },
        { ParameterKeys.CommercialDesignation10NcKey, new Parameter<string>(ParameterKeys.CommercialDesignation10NcKey, Strings.CommercialDesignation10NcLabel) },
        { ParameterKeys.CommercialDesignationLlcKey, new Parameter<string>(ParameterKeys.CommercialDesignationLlcKey, Strings.CommercialDesignationLlcLabel) },
        { ParameterKeys.SwVersionKey, new Parameter<string>(ParameterKeys.SwVersionKey, Strings.SwVersionLabel) },
        { ParameterKeys.ModemHwSwVersionKey, new Parameter<string>(ParameterKeys.ModemHwSwVersionKey, Strings.ModemHwSwVersionLabel) }
      };
    }

    private void SetDefaultValues()
    {
      // Every string starts empty rather than null, so the values can be read before any device
      // readout has filled them.
      HasEnabled = false;
      ((Parameter<string>)Parameters[ParameterKeys.CommercialDesignation10NcKey]).Value = string.Empty;
      ((Parameter<string>)Parameters[ParameterKeys.CommercialDesignationLlcKey]).Value = string.Empty;
      ((Parameter<string>)Parameters[ParameterKeys.SwVersionKey]).Value = string.Empty;
      ((Parameter<string>)Parameters[ParameterKeys.ModemHwSwVersionKey]).Value = string.Empty;
      ((Parameter<string>)Parameters[ParameterKeys.CtcIdKey]).Value = string.Empty;
    }
  }
}
