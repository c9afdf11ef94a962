/*
 * Holds one post entry read from a server dictionary. The numeric fields come through GetData with
 * a -1 default and are narrowed to int.
 */
using UnityEngine;
using System.Collections.Generic;

public class PostData
{
	public int postIdx;
	public int rewardType;
	public int rewardAmount;
	public string textDest;
	public string textDate;

	public PostData(Dictionary<string, object> _data)
	{
		postIdx = (int)HttpBase.GetData(_data, "PostID", -1L);
		rewardType = (int)HttpBase.GetData(_data, "postType", -1L);
		rewardAmount = (int)HttpBase.GetData(_data, "postValue", -1L);
		textDest = HttpBase.GetData(_data, "postText");
		textDate = HttpBase.GetData(_data, "createData");
	}
}
