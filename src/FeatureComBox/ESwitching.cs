namespace FeatureComBox
{
  /// <summary>
  /// The switching options; the values are contiguous.
  /// </summary>
  public enum ESwitching
  {
    Standard,
    Bulk,
    Phase
  }
}
