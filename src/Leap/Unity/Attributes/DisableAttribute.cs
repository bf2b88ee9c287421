using UnityEngine;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// For any field marked with this attribute, its Editor drawer will be wrapped in a GUI.disable
  /// call, as well as for any nested serialized fields within the field.
  /// </summary>
  public class DisableAttribute : CombinablePropertyAttribute, IPropertyDisabler {
    
    /// <summary>
    /// Takes no arguments, so the field is always disabled, unlike with DisableIf.
    /// </summary>
    public DisableAttribute() : base() { }

  }

}
