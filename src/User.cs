/*
 * Holds the player's best distance and total star count in one shared instance created on first
 * access. UpdatePlayData changes these values, GetRank turns the star count into a rank, and the
 * values are stored as a small JSON object in PlayerPrefs; LoadData falls back to zeros when
 * nothing is stored or the data cannot be parsed.
 */
using SimpleJSON;
using UnityEngine;
public class User {
	public User() {
	}
	
	private static User _Instance = null;
	public static User Instance {
		get {
			if(_Instance == null) _Instance = new User();
			return _Instance;
		}
	}
	
	private const int MAX_RANK = 5;
	
	private const string DATA_NAME = "icon.ico.1";
	
	/// <summary>
	/// Ascending star thresholds; GetRank depends on this order to stop at the first threshold not
	/// yet reached.
	/// </summary>
	private int[] RANK_STARS = {0, 300, 2000, 7000, 20000, 50000};
	
	private bool adsRemoved;
	private int playCount;
	private int starCount;
	private int maxDistance;
	
	private string ADS_REMOVED = "ads_removed";
	private string MAX_DISTANCE = "max_distance";
	private string STAR_COUNT = "star_count";
	//--------------------- End of Config Data ---------------------
	public void SetAdsRemoved(bool isRemoved) {
		adsRemoved = isRemoved;
	}
	
	public bool IsAdsRemoved() {
		return adsRemoved;
	}
	
	public int GetMaxDistance() {
		return maxDistance;
	}
	
	public int GetStarCount() {
		return starCount;
	}
	
	/// <summary>
	/// Returns the index of the highest threshold reached: 2500 stars passes 0, 300 and 2000, then
	/// stops at 7000, giving rank 2; a negative count gives 0.
	/// </summary>
	public int GetRank() {
		int rankLength = RANK_STARS.Length;
		int rank = 0;
		for(int i = 0 ; i < rankLength ; i ++) {
			if(starCount < RANK_STARS[i]) break;
			rank = i;
		}
		if(rank > MAX_RANK) rank = MAX_RANK;
		return rank;
	}
	
	public void UpdatePlayData(int newStars) {
		int distance = (int)MainController.Instance.distance;
		if(distance > maxDistance) maxDistance = distance;
		starCount += newStars;
	}
	
	public void SaveData() {
		JSONNode node = JSON.Parse("{}");
		node[MAX_DISTANCE].AsInt = maxDistance;
		node[STAR_COUNT].AsInt = starCount;
		string content = node.ToString();
		string saveContent = Util.xs(content);
		Util.d("SAVE: " + content);
		PlayerPrefs.SetString(DATA_NAME, saveContent);
	}
	
	public void LoadData() {
		string content = PlayerPrefs.GetString(DATA_NAME);
		// An empty string means nothing was saved, so parsing "{}" leaves both fields at 0, since
		// missing keys read as 0.
		if(content.Length == 0) content = "{}";
		else {
			content = Util.xs(content);
			Util.d("LOAD1: " + content);
		}
		JSONNode node;
		try {
			node = JSON.Parse(content);
		}
		catch(System.Exception) {
			node = JSON.Parse("{}");
		}
		if(node == null) {
			Util.d("LoadData error!!!!");
			node = JSON.Parse("{}");
		}
		maxDistance = node[MAX_DISTANCE].AsInt;
		starCount = node[STAR_COUNT].AsInt;
		//----- debug
		Util.d("maxdistance " + maxDistance);
		Util.d("starcount " + starCount);
	}
	
	/// <summary>
	/// Empties the stored string, lets LoadData reset the fields to zero, then writes those zeros
	/// back.
	/// </summary>
	public void ClearData() {
		PlayerPrefs.SetString(DATA_NAME, string.Empty);
		LoadData();
		SaveData();
	}
}
