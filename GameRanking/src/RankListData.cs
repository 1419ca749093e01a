/// <summary>
/// Plain holder for one ranking row with no methods; rankType is a RankListType, and the other
/// fields are ints or strings without defaults.
/// </summary>
public class RankListData
{
	public RankListType rankType;

	public int rank;

	public int userId;

	public string nickName;

	public int level;

	public int score;

	public int vipLevel;

	public string avatarUrl;

	public string signature;
	public int _number;
	public string _name;
	public int _count;
	public int _jewel;
	public int _gold;
	public string _localAddress;
	public string _theNationalAddress;
}
