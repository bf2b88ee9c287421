using UnityEngine;

namespace Leap.Unity.Attributes {
  /// <summary>
  /// Ensures that the Unity Editor will not allow a numeric value in the Inspector to go above
  /// the specified value.
  /// </summary>
  public class MaxValue : CombinablePropertyAttribute, IPropertyConstrainer {

    /// <summary>
    /// This is an inclusive upper bound. It is kept as a float, so one attribute serves both int
    /// and float fields.
    /// </summary>
    public float maxValue;

    public MaxValue(float maxValue) : base() { this.maxValue = maxValue; }

  }
}
