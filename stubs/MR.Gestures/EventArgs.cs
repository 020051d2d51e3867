// Stand-in for the MR.Gestures library: the gesture event data passed to the gesture commands.
namespace MR.Gestures;

public class LongPressEventArgs : EventArgs
{
}

public class TapEventArgs : EventArgs
{
}

public class PinchEventArgs : EventArgs
{
    public PinchEventArgs(double deltaScale)
    {
        DeltaScale = deltaScale;
    }

    // Scale factor relative to the previous pinch event.
    public double DeltaScale { get; }
}

public class PanEventArgs : EventArgs
{
    public PanEventArgs(Point deltaDistance)
    {
        DeltaDistance = deltaDistance;
    }

    // Movement since the previous pan event.
    public Point DeltaDistance { get; }
}

public class RotateEventArgs : EventArgs
{
    public RotateEventArgs(double deltaAngle)
    {
        DeltaAngle = deltaAngle;
    }

    // Rotation in degrees since the previous rotate event.
    public double DeltaAngle { get; }
}
