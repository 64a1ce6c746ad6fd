global using ConstantTable = FeatureComBox.ConstantLookup;

namespace FeatureComBox
{
  /// <summary>
  /// Numbers the ComBox code computes with: indexes into the values array, byte lengths and shifts,
  /// the ComBox memory bank with the ten setting addresses, and the setting ranges and defaults.
  /// </summary>
  internal static class ConstantLookup
  {
    private static readonly int[] Values =
    {
      0, 1, 0, 2, 3, 4, 5, 6, 7, 8,
      9, 0x5400, 0, 0, 16, 0, 0, 0, 0, 0x00,
      0x01, 0x02, 0x03, 0x04, 0x07, 0x08, 0x09, 0x0A, 0x0B, 255,
      35, 55, 0xFFFFFF, 0xFFFF, 100
    };

    internal static int cv(int index)
    {
      return Values[index];
    }
  }
}
