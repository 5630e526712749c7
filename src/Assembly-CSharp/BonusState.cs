/// <summary>
/// Three bonus states, Already, Normal and Cannot, numbered 0 to 2.
/// </summary>
public enum BonusState
{
    Already,
    Normal,
    Cannot
}
