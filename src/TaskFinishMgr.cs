/*
 * Queues task-completion notices and hands them to TaskFinishUI one at a time, in the order added.
 * AddShow writes into a nine-slot ring that Update reads. Update shows the next pending slot only
 * while the panel is hidden, so each notice waits for the previous one to close.
 */
using UnityEngine;

public class TaskFinishMgr : MonoBehaviour
{

    private static int MAX_INDEX = 9;


    public TaskFinishUI taskFinishUI;

    private int readIndex = 0;
    private int writeIndex = 0;

    private int[] gunTypes = new int[MAX_INDEX];
    private int[] taskIndexs = new int[MAX_INDEX];
    private int[] values = new int[MAX_INDEX];
    private bool[] bNeedShow = new bool[MAX_INDEX];
    // Use this for initialization
    void Start()
    { 
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        if (!taskFinishUI.gameObject.activeInHierarchy)
        {
            // Clearing the pending flag before showing keeps the same notice from being shown
            // twice.
            if (bNeedShow[readIndex])
            {
                bNeedShow[readIndex] = false;
                taskFinishUI.ShowTaskFinish(gunTypes[readIndex], taskIndexs[readIndex], values[readIndex]);
                readIndex++;
                if (readIndex >= MAX_INDEX)
                {
                    readIndex = 0;
                }
            }
             
        }
    }

    public void AddShow(int gunType,int taskIndex,int value)
    {
       
        gunTypes[writeIndex] = gunType;
        taskIndexs[writeIndex] = taskIndex;
        values[writeIndex] = value;
        // If ten notices are added before any is shown, writeIndex wraps onto an unread slot and
        // overwrites it.
        bNeedShow[writeIndex] = true;
        writeIndex++;
        if (writeIndex >= MAX_INDEX)
        {
            writeIndex = 0;
        }
    }

   
}
