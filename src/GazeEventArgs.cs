/// <summary>
/// Passes a single distance value to handlers of the gaze delegate below.
/// </summary>
public struct GazeEventArgs
{
	public float distance;
}

public delegate void GazeEventHandler(object sender, GazeEventArgs e);
