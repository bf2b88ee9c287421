/*
 * Attribute that stores which locations to search, taking every location unless a narrower set is
 * passed.
 */
using UnityEngine;

namespace Leap.Unity.Attributes {
  public class AutoFindAttribute : CombinablePropertyAttribute, IPropertyConstrainer {

    private AutoFindLocations _searchLocations;

    public AutoFindAttribute(AutoFindLocations searchLocations = AutoFindLocations.All) {
      _searchLocations = searchLocations;
    }

  }
}
