/*
 * Measures the time from this object's Awake to its first Update in whole seconds and reports it
 * once through the ads manager's analytics call.
 */
using UnityEngine;

public class LoadTime : MonoBehaviour
{
    long lLoadStartTime;
    bool bLoadTime;
    // Use this for initialization
    void Awake()
    {
        // Ticks are 100 ns units, so this truncates to whole seconds.
        lLoadStartTime = System.DateTime.Now.Ticks / 10000000;
        Debug.Log(transform.name + "    Awake");
    }
    void Start()
    {
        Debug.Log(transform.name + "    Start");
    }
    // Update is called once per frame
    void Update()
    {
        if (!bLoadTime)
        {
            // Latching the flag first keeps the report to a single frame.
            bLoadTime = true;
            long timeCount = System.DateTime.Now.Ticks / 10000000;
            TotalAdsSdkManager.Instance.umengSDK.LoadTime((int)(timeCount - lLoadStartTime));
            Debug.Log("    Update   " + (int)(timeCount - lLoadStartTime));
        }
    }
}
