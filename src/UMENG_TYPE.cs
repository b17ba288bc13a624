/// <summary>
/// The once-only analytics events; DataMgr keeps whether each has been sent.
/// </summary>
public enum UMENG_TYPE
{
    UMENG_FIRSTOPEN,
    UMENG_FIRSTPLAY,
    UMENG_LOAD,
    UMENG_FIRSTREQUEST,
    UMENG_FIRSTCOMPLETEVIDEO
}
