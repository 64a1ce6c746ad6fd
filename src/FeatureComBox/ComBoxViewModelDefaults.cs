using System.Collections.Generic;

namespace FeatureComBox
{
  /// <summary>
  /// Defaults used for the viewmodel.
  /// </summary>
  public static class ComBoxViewModelDefaults
  {
    /// <summary>
    /// The names of the switching options.
    /// The key is the enumeration value in <see cref="ESwitching"/> and the value is a string.
    /// </summary>
    public static Dictionary<int, string> SwitchingOptions { get; } = new Dictionary<int, string>
                                                                      {
                                                                        { (int)ESwitching.Standard, "Standard" },
                                                                        { (int)ESwitching.Bulk, "Bulk" },
                                                                        { (int)ESwitching.Phase, "Phase" }
                                                                      };
  }
}
