// Stand-in for the Leap Motion Unity modules' inspector-drawing interfaces and AutoFindLocations,
// which the attributes in src/Leap/Unity/Attributes implement and name. Their members belong to the
// editor (UNITY_EDITOR), which this build does not define, so the interfaces are empty.
namespace Leap.Unity.Attributes
{
    public interface IPropertyConstrainer { }
    public interface IPropertyDisabler { }
    public interface IFullPropertyDrawer { }
    public interface IAfterFieldAdditiveDrawer { }

    public enum AutoFindLocations { All }
}
