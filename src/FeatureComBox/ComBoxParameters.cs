namespace FeatureComBox
{
  /// <summary>
  /// The ten ComBox settings, in the column order of the Values table.
  /// </summary>
  public enum ComBoxParameters
  {
    DimmingInterface,
    IntelligentLuminaire,
    LampLifeTime,
    LampTechnology,
    LuxLumGain,
    NumberOfDrivers,
    NumberOfLamps,
    PhotocellOffLevel,
    PhotocellOnLevel,
    Switching
  }
}
