/// <summary>
/// Order matters: the gameplay page uses the value as its option index.
/// </summary>
public enum ProfanityFilterType
{
    None,
    Moderate,
    Strict
}
