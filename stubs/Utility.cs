// Stand-in for the host program's Utility library: feature descriptors, script IDs and the read/write
// status of a queued script action.
using Utility.Types;

namespace Utility
{
    public static class FeatureSet
    {
        public static ComBoxFeatureDescriptor ComBox { get; } = new ComBoxFeatureDescriptor();

        public static ComBoxReadOnlyFeatureDescriptor ComBoxReadOnly { get; } = new ComBoxReadOnlyFeatureDescriptor();
    }

    public enum ReadWriteStatus
    {
        Read,
        Write
    }

    public static class ScriptId
    {
        public const string ReadComBox = "ReadComBox";
    }

    public static class ScriptIdReadOnly
    {
        public const string ReadComBox = "ReadComBoxReadOnly";
    }
}

namespace Utility.Types
{
    /// <summary>
    /// Names a feature: its unique ID and the short name shown to a user.
    /// </summary>
    public class FeatureDescriptor
    {
        protected FeatureDescriptor(string featureId, string shortName)
        {
            FeatureId = featureId;
            ShortName = shortName;
        }

        public string FeatureId { get; }

        public string ShortName { get; }
    }

    /// <summary>
    /// The ComBox settings: each name is an item, a column and a view model parameter key.
    /// </summary>
    public sealed class ComBoxFeatureDescriptor : FeatureDescriptor
    {
        internal ComBoxFeatureDescriptor() : base("ComBox", "ComBox")
        {
        }

        public string DimmingInterface => "DimmingInterface";
        public string IntelligentLuminaire => "IntelligentLuminaire";
        public string LampLifeTime => "LampLifeTime";
        public string LampTechnology => "LampTechnology";
        public string LuxLumGain => "LuxLumGain";
        public string NumberOfDrivers => "NumberOfDrivers";
        public string NumberOfLamps => "NumberOfLamps";
        public string PhotocellOffLevel => "PhotocellOffLevel";
        public string PhotocellOnLevel => "PhotocellOnLevel";
        public string Switching => "Switching";
        public string Values => "Values";
    }

    /// <summary>
    /// The ComBox identification: each name is a column and a view model parameter key.
    /// </summary>
    public sealed class ComBoxReadOnlyFeatureDescriptor : FeatureDescriptor
    {
        internal ComBoxReadOnlyFeatureDescriptor() : base("ComBoxReadOnly", "ComBox identification")
        {
        }

        public string CtcId => "CtcId";
        public string CommercialDesignation10Nc => "CommercialDesignation10Nc";
        public string CommercialDesignationLlc => "CommercialDesignationLlc";
        public string SwVersion => "SwVersion";
        public string ModemHwSwVersion => "ModemHwSwVersion";
        public string DeviceInfo => "DeviceInfo";
    }
}
