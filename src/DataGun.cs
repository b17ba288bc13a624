/*
 * Holds one gun type's fixed settings alongside its saved progress: ownership, best score, best
 * fire count, best collide speed-up and ads-purchase count. Progress comes in as an
 * underscore-separated string and is written back to PlayerPrefs under "gundata_" plus the gun
 * type whenever a setter or a new best changes it.
 */
using System;
using UnityEngine;

class DataGun {
	private int gunType;
	private int isHave; // 0:isHave is false, 1:yes;
	private int buyForAdsCount = 0;
	
	private int maxGunScore;
	private int maxGunFireCount;
	private int maxGunCollideSpeedUp;
	
	/**
	 * 子弹扣血评分
	 */
	private int bloodCount;
	/**
	 * 是否限制子弹数量
	 */
	private bool bLimit;
	/**
	 * 0:no 1:maxGun 2:jidao
	 */
	private int bNeedVibrate;
	/**
	 * 是否需要连发
	 */
	private bool bNeedFireXunhuan;
	/**
	 * 连发间隔时间
	 */
	private float fFireXunhuanTime;
	
	private string name;
	
	/// <summary>
	/// A non-empty strData is parsed by ToClassIns. An empty one starts with nothing owned and all
	/// bests at 0, and buyForAdsCount keeps its 0 initializer.
	/// </summary>
	public DataGun(int gunType, string strData, int bloodCount, bool bLimit,
			int bNeedVibrate, bool bNeedFireXunhuan, float fFireXunhuanTime,
			string name){
		this.gunType = gunType;
		if(strData.Length > 0){
			ToClassIns(strData);
		} else {
			this.isHave = 0;
			this.maxGunScore = 0;
			this.maxGunFireCount = 0;
			this.maxGunCollideSpeedUp = 0;
		}
		this.bloodCount = bloodCount;
		this.bLimit = bLimit;
		this.bNeedVibrate = bNeedVibrate;
		this.bNeedFireXunhuan = bNeedFireXunhuan;
		this.fFireXunhuanTime = fFireXunhuanTime;
		this.name = name;
	}

	public int getGunType() {
		return gunType;
	}

	public int getIsHave() {
		return isHave;
	}

	/// <summary>
	/// Saves the whole serialized record immediately, not just this field.
	/// </summary>
	public void setIsHave(int isHave) {
		this.isHave = isHave;
		PlayerPrefs.SetString("gundata_" + gunType, ToString());
	}
	
	public int getBuyForAdsCount() {
		return buyForAdsCount;
	}
	
	public void setBuyForAdsCount(int buyForAdsCount){
		this.buyForAdsCount = buyForAdsCount;
		PlayerPrefs.SetString("gundata_" + gunType, ToString());
	}

	public int getMaxGunScore() {
		return maxGunScore;
	}

	public int getMaxGunFireCount() {
		return maxGunFireCount;
	}

	public int getMaxGunCollideSpeedUp() {
		return maxGunCollideSpeedUp;
	}

	public int getBloodCount() {
		return bloodCount;
	}

	public bool isbLimit() {
		return bLimit;
	}

	public int isbNeedVibrate() {
		return bNeedVibrate;
	}

	public bool isbNeedFireXunhuan() {
		return bNeedFireXunhuan;
	}

	public float getfFireXunhuanTime() {
		return fFireXunhuanTime;
	}

	/**
	 * 设置数据
	 * 
	 * @param maxGunScore
	 * @param maxGunFireCount
	 */
	public void setData(int maxGunScore, int maxGunFireCount, int maxGunCollideSpeedUp) {
		// Each value replaces a stored best only when it is higher, and PlayerPrefs is written
		// only if at least one rose. With a best score of 50, setData(40, 0, 0) changes and saves
		// nothing.
		bool isNeedSave = false;
		if(maxGunScore > this.maxGunScore){
			this.maxGunScore = maxGunScore;
			isNeedSave = true;
		}
		if(maxGunFireCount > this.maxGunFireCount){
			this.maxGunFireCount = maxGunFireCount;
			isNeedSave = true;
		}
		if(maxGunCollideSpeedUp > this.maxGunCollideSpeedUp){
			this.maxGunCollideSpeedUp = maxGunCollideSpeedUp;
			isNeedSave = true;
		}
		if(isNeedSave){
			PlayerPrefs.SetString("gundata_" + gunType, ToString());
		}
	}

	public string getName() {
		return name;
	}

	/**
	 * 对存储信息进行序列化
	 * 
	 * @return
	 */
	private string ToString() {
		// Fields are joined in the fixed order that ToClassIns reads back. For example, owned,
		// best 120, 30 shots, speed-up 4 and ads count 2 give "1_120_30_4_2".
		string str = isHave + "_" + maxGunScore + "_" + maxGunFireCount + "_"
				+ maxGunCollideSpeedUp + "_"
				+ buyForAdsCount;
		return str;
	}

	/**
	 * 将序列化的数据转化为本类的实例
	 * 
	 * @param strInfo
	 */
	private void ToClassIns(string strInfo) {
		string[] val = strInfo.Split( new char[]{'_'} );
		this.isHave = int.Parse(val[0]);
		this.maxGunScore = int.Parse(val[1]);
		this.maxGunFireCount = int.Parse(val[2]);
		this.maxGunCollideSpeedUp = int.Parse(val[3]);
		// A four-field string still loads and leaves buyForAdsCount at 0. Fewer than four fields,
		// or a part that is not a number, makes parsing throw.
		if(val.Length > 4){
			this.buyForAdsCount = int.Parse(val[4]);
		}
	}
}
