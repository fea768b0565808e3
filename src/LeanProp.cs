/// <summary>
/// Enumerates ten properties: position, local position, single world and local axes, scale and
/// color.
/// </summary>
public enum LeanProp {
  position, localPosition, x, y, z, localX, localY, localZ, scale, color
}
