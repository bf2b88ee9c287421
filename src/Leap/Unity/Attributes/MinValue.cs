using UnityEngine;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// Ensures that the Unity Editor won't allow a number value in the Inspector to go below
  /// the specified value.
  /// </summary>
  public class MinValue : CombinablePropertyAttribute, IPropertyConstrainer {

    /// <summary>
    /// This is an inclusive lower bound. It is kept as a float, so one attribute serves both int
    /// and float fields.
    /// </summary>
    public float minValue;

    public MinValue(float minValue) : base() { this.minValue = minValue; }

  }
}
