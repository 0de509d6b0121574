/// <summary>
/// Three wire colours; White is value 0, so a default WireColor is White.
/// </summary>
public enum WireColor
{
    White,
    Red,
    Blue
}
