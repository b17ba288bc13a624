/*
 * Holds one level's reward data: an id, a name, a low, middle and high reward value for each of
 * three tasks, and an isGain flag. The constructor fills these fields and the properties expose
 * them. Only Name and ID have private setters, so outside code can later change the rewards and
 * isGain but not the level's identity.
 */
using UnityEngine;
public class DataTask
{
    private int iD;
    private string name;
    //任务1  奖励的最小值 中间值 最大值
    private int firstTaskSocreLow;
    private int firstTaskSocreMiddle;
    private int firstTaskSocreHigh;
    //任务2 奖励的最小值 中间值 最大值
    private int secondTaskSocreLow;
    private int secondTaskSocreMiddle;
    private int secondTaskSocreHigh;
    //任务3  奖励的最小值 中间值 最大值
    private int thirdTaskSocreLow;
    private int thirdTaskSocreMiddle;
    private int thirdTaskSocreHigh;
    //是否完成关卡
    private bool isMineComplete ;
    //是否获得金币  false-金币 -false 枪--ture
    private bool isGain;
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="id">关卡id</param>
    /// <param name="firstTaskSocreLow">任务1  奖励的最小值 </param>
    /// <param name="firstTaskSocreMiddle">任务1 奖励的中间值 </param>
    /// <param name="firstTaskSocreHigh">任务1   奖励的最大值</param>
    /// <param name="secondTaskSocreLow">任务2 奖励的最小值 </param>
    /// <param name="secondTaskSocreMiddle">任务2  奖励的中间值 </param>
    /// <param name="secondTaskSocreHigh">任务2   奖励的最大值</param>
    /// <param name="thirdTaskSocreLow">任务3 奖励的最小值 </param>
    /// <param name="thirdTaskSocreMiddle">任务3 奖励的中间值 </param>
    /// <param name="thirdTaskSocreHigh">任务3  奖励的最大值</param>
    public DataTask(int id, string name, int firstTaskSocreLow, int firstTaskSocreMiddle, int firstTaskSocreHigh,
                int secondTaskSocreLow, int secondTaskSocreMiddle, int secondTaskSocreHigh,
                int thirdTaskSocreLow, int thirdTaskSocreMiddle, int thirdTaskSocreHigh,bool isGain = true)
    {
        // iD and name are written straight to their fields, while the nine reward values go
        // through their public properties; both paths end in the same backing fields, so the order
        // of these assignments does not matter.
        this.iD = id;
        this.name = name;
        this.FirstTaskSocreLow = firstTaskSocreLow;
        this.FirstTaskSocreMiddle = firstTaskSocreMiddle;
        this.FirstTaskSocreHigh = firstTaskSocreHigh;
        this.SecondTaskSocreLow = secondTaskSocreLow;
        this.SecondTaskSocreMiddle = secondTaskSocreMiddle;
        this.SecondTaskSocreHigh = secondTaskSocreHigh;
        this.ThirdTaskSocreLow = thirdTaskSocreLow;
        this.ThirdTaskSocreMiddle = thirdTaskSocreMiddle;
        this.ThirdTaskSocreHigh = thirdTaskSocreHigh;
        // isGain is true whenever a caller leaves out the last argument, so only callers that pass
        // false explicitly get the other state.
        this.isGain = isGain;
    }
    public string Name { get => name; private set => name = value; }
    public int ID { get => iD; private set => iD = value; }
    /// <summary>
    /// Each task's low, middle and high values are stored independently; nothing here enforces low
    /// ≤ middle ≤ high, so any int in any order is accepted.
    /// </summary>
    public int FirstTaskSocreLow { get => firstTaskSocreLow; set => firstTaskSocreLow = value; }
    public int FirstTaskSocreMiddle { get => firstTaskSocreMiddle; set => firstTaskSocreMiddle = value; }
    public int FirstTaskSocreHigh { get => firstTaskSocreHigh; set => firstTaskSocreHigh = value; }
    public int SecondTaskSocreLow { get => secondTaskSocreLow; set => secondTaskSocreLow = value; }
    public int SecondTaskSocreMiddle { get => secondTaskSocreMiddle; set => secondTaskSocreMiddle = value; }
    public int SecondTaskSocreHigh { get => secondTaskSocreHigh; set => secondTaskSocreHigh = value; }
    public int ThirdTaskSocreLow { get => thirdTaskSocreLow; set => thirdTaskSocreLow = value; }
    public int ThirdTaskSocreMiddle { get => thirdTaskSocreMiddle; set => thirdTaskSocreMiddle = value; }
    public int ThirdTaskSocreHigh { get => thirdTaskSocreHigh; set => thirdTaskSocreHigh = value; }
    public bool IsGain { get => isGain; set => isGain = value; }
}
