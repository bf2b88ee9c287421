/// <summary>
/// Cubemap face sizes, where each member's value equals its edge length in pixels.
/// </summary>
public enum CubemapSize
{
	Size_2048x2048 = 2048,
	Size_1024x1024 = 1024,
	Size_512x512 = 512,
	Size_256x256 = 256,
	Size_64x64 = 64,
	Size_32x32 = 32,
}
