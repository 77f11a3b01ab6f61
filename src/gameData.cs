/*
 * Maps key–value rows; text reuses the same columns, and attitudeDataClass maps ID–name pairs.
 */
using SQLite4Unity3d;

public class gameData {
	public gameData() {}
	[PrimaryKey]
	public string key { get; set; }
	public string value { get; set; }
}
public class text : gameData {
}
public class attitudeDataClass {
	public attitudeDataClass() {}
	[NotNull]
	[PrimaryKey]
	public int attitudeID { get; set; }
	public string attitude { get; set; }
}
