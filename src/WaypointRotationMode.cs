/// <summary>
/// Declares three waypoint rotation modes: None, Snap and Slerp, valued 0 to 2.
/// </summary>
public enum WaypointRotationMode {
    None = 0,
    Snap = 1,
    Slerp = 2,
}
