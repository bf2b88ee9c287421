using UnityEngine;
using System;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// Attaches a string of Unit Words to a field or property in a C# MonoBehaviour or
  /// otherwise Unity Editor-handled type. The UnitsAttribute will display the attached
  /// Unit Words beside the field in the Unity Inspector, but does not otherwise affect
  /// how the attached field is drawn or used.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class UnitsAttribute : CombinablePropertyAttribute, IAfterFieldAdditiveDrawer {

    /// <summary>
    /// This is display text only. For example, [Units("meters")] shows "meters" beside the field
    /// without changing its value or drawing.
    /// </summary>
    public readonly string unitsName;

    public UnitsAttribute(string unitsName) : base() { this.unitsName = unitsName; }

  }
}
