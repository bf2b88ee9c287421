/*
 * Declares managed counterparts of Kinect sensor types for interop with native code: fixed-size
 * color and depth buffers, image frame and locked-rectangle descriptors, resolution and flag
 * enums, and skeleton bone orientations. KinectInterface is the contract a sensor wrapper
 * implements, pairing a poll method that returns bool with a getter for each of skeleton, color
 * and depth data, plus sensor height, center and look-at queries. Because these structs are
 * marshalled sequentially, their field order fixes the native layout, and INuiFrameTexture's
 * method order fixes its COM vtable slots.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Kinect
{
	public struct ColorBuffer
	{
		/// <summary>
		/// Inline array of 640*480 = 307,200 pixels, so one marshalled buffer holds a full 640x480
		/// color frame.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 640 * 480, ArraySubType = UnmanagedType.Struct)]
		public ColorCust[] pixels;
	}

	public struct ColorCust
	{
		/// <summary>
		/// Fields run blue, green, red, alpha; reordering them changes how each 4-byte native pixel
		/// is read.
		/// </summary>
		public byte b;
		public byte g;
		public byte r;
		public byte a;
	}

	public struct DepthBuffer
	{
		/// <summary>
		/// Inline array of 320*240 = 76,800 16-bit samples, one 320x240 depth frame.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 320 * 240, ArraySubType = UnmanagedType.I2)]
		public short[] pixels;
	}

	[ComImport]
	[Guid("13ea17f5-ff2e-4670-9ee5-1297a6e880d1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INuiFrameTexture
	{
		/// <summary>
		/// PreserveSig hands back the raw HRESULT as an int instead of throwing on failure, so
		/// callers must check it.
		/// </summary>
		[PreserveSig]
		int BufferLen();
		[PreserveSig]
		int Pitch();
		[PreserveSig]
		int LockRect(uint Level, ref NuiLockedRect pLockedRect, IntPtr pRect, uint Flags);
		[PreserveSig]
		int GetLevelDesc(uint Level, ref NuiSurfaceDesc pDesc);
		[PreserveSig]
		int UnlockRect(uint Level);
	}

	public interface KinectInterface
	{
		float getSensorHeight();
		Vector3 getKinectCenter();
		Vector4 getLookAt();
		bool pollSkeleton();
		NuiSkeletonFrame getSkeleton();
		NuiSkeletonBoneOrientation[] getBoneOrientations(NuiSkeletonData skeletonData);
		bool pollColor();
		Color32[] getColor();
		bool pollDepth();
		short[] getDepth();
	}

	public struct NuiImageFrame
	{
		public long liTimeStamp;
		public uint dwFrameNumber;
		public NuiImageType eImageType;
		public NuiImageResolution eResolution;
		public IntPtr pFrameTexture;
		public uint dwFrameFlags_NotUsed;
		public NuiImageViewArea ViewArea_NotUsed;
	}

	public enum NuiImageResolution
	{
		resolutionInvalid = -1,
		resolution80x60 = 0,
		resolution320x240 = 1,
		resolution640x480 = 2,
		resolution1280x1024 = 3,
	}

	public enum NuiImageStreamFlags
	{
		None = 0x00000000,
		SupressNoFrameData = 0x00001000,
		EnableNearMode = 0x00020000,
		TooFarIsNonZero = 0x00004000,
	}

	public enum NuiImageType
	{
		DepthAndPlayerIndex = 0,
		Color = 1,
		ColorYUV = 2,
		ColorRawYUV = 3,
		Depth = 4,
	}

	public struct NuiImageViewArea
	{
		private int eDigitalZoom_NotUsed;
		private long lCenterX_NotUsed;
		private long lCenterY_NotUsed;
	}

	/// <summary>
	/// Values are single bits meant to be OR-ed together, for example UsesColor | UsesSkeleton
	/// gives 0x0A.
	/// </summary>
	[Flags]
	public enum NuiInitializeFlags : uint
	{
		UsesDepthAndPlayerIndex = 0x00000001,
		UsesColor = 0x00000002,
		UsesSkeleton = 0x00000008,
		UsesDepth = 0x00000020,
	}

	public struct NuiLockedRect
	{
		public int pitch;
		public int size;
		public IntPtr pBits;
	}

	public struct NuiSkeletonBoneOrientation
	{
		public NuiSkeletonPositionIndex endJoint;
		public NuiSkeletonPositionIndex startJoint;
		public NuiSkeletonBoneRotation hierarchicalRotation;
		public NuiSkeletonBoneRotation absoluteRotation;
	}

	public struct NuiSkeletonBoneRotation
	{
		public SerialMatrix4 rotationMatrix;
		public SerialVec4 rotationQuaternion;
	}

	public enum NuiSkeletonFlags
	{
		SUPPRESS_NO_FRAME_DATA = 0x00000001,
		TITLE_SETS_TRACKED_SKELETONS = 0x00000002,
		ENABLE_SEATED_SUPPORT = 0x00000004,
		ENABLE_IN_NEAR_RANGE = 0x00000008,
	}
}
