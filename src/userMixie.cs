/*
 * userMixie has every Mixie column, for the userMixie table.
 */
using SQLite4Unity3d;

public class userMixie : Mixie {
	public userMixie(){}
}
