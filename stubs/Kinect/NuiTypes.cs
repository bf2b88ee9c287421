// Stand-in for the Kinect SDK types that src/Kinect/KinectTypes.cs names but does not define. No
// script uses the Kinect, so they are bare declarations that let that file compile.
namespace Kinect
{
    public enum NuiSkeletonPositionIndex { }
    public struct NuiSkeletonFrame { }
    public struct NuiSkeletonData { }
    public struct NuiSurfaceDesc { }
    public struct SerialVec4 { }
    public struct SerialMatrix4 { }
}
