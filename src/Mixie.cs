/*
 * Maps one doll row of the Mixie table for SQLite4Unity3d, keyed by a non-null name; loadDb fills
 * attitude from the attitude table using attitude_id.
 */
using System;
using SQLite4Unity3d;

public class Mixie {
	public Mixie() {}
	[NotNull]
	[PrimaryKey]
	public string name { get; set; }
	public string type { get; set; }
	public string bio { get; set; }
	public string attitude { get; set; }
	public string hair_id { get; set; }
	public string body_id { get; set; }
	public string outfit_id { get; set; }
	public string fullImage { get; set; }
	public int wantIt { get; set; }
	public int haveIt { get; set; }
	public int attitude_id { get; set; }


	/// <summary>
	/// Lists every column for logging.
	/// </summary>
	public override string ToString () {
		return string.Format ("[Name: Id={0}, Type={1},  bio={2}, attitude={3}, hair_id={4}, body_id={5}, outfit_id={6}, fullImage={7}, wantIt={8}, haveIt={9}, attitude_id={10}]", name,type,bio,attitude,hair_id,body_id,outfit_id,fullImage,wantIt,haveIt,attitude_id);
	}
}
