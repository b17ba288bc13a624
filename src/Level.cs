/// <summary>
/// Achievement tier.
/// </summary>
public enum Level
{
    LOW
}
