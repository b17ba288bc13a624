/// <summary>
/// Plain record of a gift: id, name, day, count and an optional gun id that defaults to -1.
/// </summary>
public class DataGift {

	public int ID;
	public string Name;
	public int Day;
	public int GiftCount;
	public int GunID = -1;


	public DataGift(int id, string name, int day, int giftCount, int gunId = -1){
		this.ID = id;
		this.Name = name;
		this.Day = day;
		this.GiftCount = giftCount;
		this.GunID = gunId;
	}
}
