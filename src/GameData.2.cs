/*
 * Loads the game's saved state from a SQLite database through DataService into arrays, lists and a
 * dictionary supplied by the caller, and pushes flags and settings into Main. loadDb must run
 * first, because it creates the static DataService that the update and insert helpers reuse for
 * writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SQLite4Unity3d;

public class GameData  {
	private static DataService ds;
	public static string db_name = "mixie.db";
	public static int _dollsPerPage = 8;
	public static void loadDb(ref List<Mixie> mixieCollection,ref List<userMixie> userCollection,ref int[] dollCountByAttitude,ref string[] attitudeArray,ref Dictionary<string, string> gameText, ref int stars, ref int badges){   
		ds = new DataService(db_name);
		int workingCount = 0;
		// Attitude names are copied into the caller's array in ID order, so attitudeArray needs at
		// least one slot per attitude row.
		List<attitudeDataClass> allAttitudes = ds.retriveAttitudeData ("select * from attitude order by attitudeID");
		for (int i = 0; i < allAttitudes.Count; i++) {
			attitudeArray [i] = allAttitudes [i].attitude;
		}
		mixieCollection = ds.retriveMixieData ("select * from Mixie order by attitude_id ASC");
		workingCount = 1;
		// Needs at least one Mixie row; each doll's attitude name is looked up by using its
		// attitude_id as a position in allAttitudes.
		int workingID = mixieCollection [0].attitude_id;
		mixieCollection [0].attitude = allAttitudes [mixieCollection [0].attitude_id].attitude;
		int arrayID = 0;
		for (int j = 1; j < mixieCollection.Count; j++) {
			mixieCollection [j].attitude = allAttitudes [mixieCollection [j].attitude_id].attitude;
			workingCount++;
			// Rows are sorted by attitude_id, so each rise in ID stores the number of dolls before
			// it: for IDs 0,0,1,1,1,2 this writes 2, then 5.
			if (mixieCollection [j].attitude_id > workingID) {
				workingID = mixieCollection [j].attitude_id;
				dollCountByAttitude [arrayID] = workingCount - 1;
				arrayID++;
			}
		}
		// The running total of all dolls, 6 in that example, goes into the second-to-last slot.
		dollCountByAttitude [dollCountByAttitude.Length-2] = workingCount;
	
		userCollection =ds.retriveUserMixieData ("select * from userMixie order by attitude_id ASC");
		List<text> gameTextData = ds.retriveGameText ("select * from text");
		for (int k = 0; k < gameTextData.Count; k++) {
			// Dictionary.Add throws if two text rows share a key.
			gameText.Add (gameTextData[k].key, gameTextData[k].value);
		}
		List<gameData> allGameData = ds.retriveGameData ("select * from gameData");
		for(int l=0;l<allGameData.Count;l++){
			string _dataKey = allGameData [l].key;
			string _value = allGameData [l].value;
			// Flag values are parsed as integers, so 0 becomes false and any other number true;
			// keys not listed here are ignored.
			if (_dataKey == "firstRun") {
				Main.getInstnace ().setFirstRun (Convert.ToBoolean (int.Parse (_value)));
			}else if (_dataKey == "tapAndHold") {
				Main.getInstnace().setShowTapAndHold(Convert.ToBoolean (int.Parse (_value)));
			}else if (_dataKey == "stars") {
				stars = int.Parse (_value);
			}else if (_dataKey == "badges") {
				badges = int.Parse (_value);
			}else if (_dataKey == "collectionInformation") {
				Main.getInstnace ().setShowCollectionInformation(Convert.ToBoolean (int.Parse (_value)));
			}else if (_dataKey == "galleryInformation") {
				Main.getInstnace ().setShowGalleryInformation(Convert.ToBoolean (int.Parse (_value)));
			}else if (_dataKey == "volume") {
				Main.getInstnace().volumeChanged(float.Parse (_value));
			}else if (_dataKey == "matchUpLevel") {
				Main.getInstnace()._matchUpLevel = int.Parse(_value);
			}else if (_dataKey == "levelCount") {
				Main.getInstnace()._matchUpLevelCount = int.Parse(_value);
			}
		}
	}
	public static int UpdateTableSingle(Mixie dollToUpdate ){
		return ds.UpdateMixieData (dollToUpdate);
	}
	public static int insertIntoTable(userMixie dollToUpdate ){
		return ds.InsertMixieData (dollToUpdate);
	}
	public static int updateGameData(gameData dataToUpdate){
		return ds.updateGameData(dataToUpdate);
	}
	// just to visualize
	private static void ToConsole(IEnumerable<Mixie> people){
		foreach (var person in people)
			ToConsole(person.ToString());
	}
	private static void ToConsole(string msg){
		Debug.Log (msg);
	}
}
