/*
 * Attribute that records a numeric min and max bound, and uses the chosen constructor overload to
 * note whether the bounds were integers.
 */
using UnityEngine;

namespace Leap.Unity.Attributes
{
  public class MinMax : CombinablePropertyAttribute, IFullPropertyDrawer {
    public const float PERCENT_NUM = 0.2f;
    public const float SPACING = 3f;
    public readonly float min;
    public readonly float max;
    public readonly bool isInt;

    public MinMax(float min, float max) : base() { this.min = min; this.max = max; this.isInt = false; }

    /// <summary>
    /// Integer bounds are widened to float, and isInt keeps track of which overload was used.
    /// </summary>
    public MinMax(int min, int max) : base() { this.min = min; this.max = max; this.isInt = true; }

  }
}
