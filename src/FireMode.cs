/// <summary>
/// Eight firing patterns, from single through yShape.
/// </summary>
public enum FireMode {single, doubleFire, triple, sides, oneEighty, threeSixty, loop, yShape}
