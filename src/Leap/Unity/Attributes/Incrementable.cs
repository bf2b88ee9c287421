using UnityEngine;

namespace Leap.Unity.Attributes
{
  /// <summary>
  /// Adds an after-field drawing of buttons to increment or decrement a numeric property field.
  /// </summary>
  public class Incrementable : CombinablePropertyAttribute, IAfterFieldAdditiveDrawer {
    /// <summary>
    /// The width of each increment and decrement button drawn after the field.
    /// </summary>
    public const float BUTTON_WIDTH = 20f;

    public Incrementable() : base() { }
  }
}
