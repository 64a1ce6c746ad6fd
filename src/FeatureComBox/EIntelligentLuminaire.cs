namespace FeatureComBox
{
  /// <summary>
  /// The intelligent luminaire modes.
  /// </summary>
  public enum EIntelligentLuminaire
  {
    Off,
    On,
    OffBelowOn
  }
}
