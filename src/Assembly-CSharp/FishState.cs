/// <summary>
/// Three fish states numbered 0 to 2, starting at BeCaught.
/// </summary>
public enum FishState
{
    BeCaught,
    Freedom,
    Fly
}
