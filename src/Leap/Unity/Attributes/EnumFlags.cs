using UnityEngine;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// Renders an EnumFlag as a bitmask toggle in the Unity Inspector.
  /// </summary>
  public class EnumFlags : CombinablePropertyAttribute, IFullPropertyDrawer {

    /// <summary>
    /// As a full property drawer, this replaces the field's default drawing instead of adding to
    /// it.
    /// </summary>
    public EnumFlags() : base() { }

  }
}
