/// <summary>
/// How a weapon was obtained, as reported to analytics.
/// </summary>
public enum BUYTYPE
{
    COIN,
    ADVERTISEMENT,
    LOGIN
}
