using UnityEngine;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// The disable if attribute is used to conditionally disable a field in a script, based on
  /// another serialized field of the same script. The resulting Editor drawing will be wrapped
  /// by a "disabled GUI," meaning any custom drawing code that interrogates GUI.enabled will
  /// also produce a disabled effect.
  ///
  /// For example, if a Mesh script conditionally displays a floating-point "width" field based
  /// entirely on whether a "useCustomWidth" boolean field is checked:
  /// @code
  /// [SerializeField]
  /// private bool _useCustomWidth = false;
  /// 
  /// [SerializeField, DisableIf("_useCustomWidth", equalTo: false)]
  /// private float _width = 1f;
  /// @endcode
  /// 
  /// The float field will be grayed out unless the _useCustomWidth field is checked, but otherwise
  /// the field will be handled as normal (i.e., it will display its custom PropertyDrawer,
  /// and it will be serialized).
  /// 
  /// If the disabled field is a Struct field or Class field, each of the serialized fields of
  /// that struct/class are marked as disabled, too.
  /// </summary>
  public class DisableIf : CombinablePropertyAttribute, IPropertyDisabler {

    /// <summary>
    /// This is the name of a serialized sibling field, given as a string. Renaming that field
    /// without updating this string breaks the link.
    /// </summary>
    public readonly string propertyName;
    /// <summary>
    /// The field is disabled while the named property equals this value. The default true disables
    /// it while that flag is checked.
    /// </summary>
    public readonly bool equalTo;

    public DisableIf(string propertyName, bool equalTo = true) : base() {
      this.propertyName = propertyName;
      this.equalTo = equalTo;
    }

  }
}
