/// <summary>
/// Carries a controller index, flag bits and pad X/Y values to click handlers.
/// </summary>
public struct ClickedEventArgs
{
	public uint controllerIndex;
	public uint flags;
	public float padX;
	public float padY;
}

public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);
