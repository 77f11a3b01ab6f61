/**
 * This is the connection between the apps code and the database
 * There are functions to:
 * 	-Update data in the database
 * 	-Read data from the database
 * */
using UnityEngine;
using System.Collections.Generic;
using SQLite4Unity3d;
using System.IO;

/// <summary>
/// Holds the single SQLite connection used for all reads and writes. The bundled database is copied
/// out once, because files inside the Android package can only be read.
/// </summary>
public class DataService
{

	private SQLiteConnection _connection;

	//constructor
	public DataService(string DatabaseName)
	{
		// Build the path to the database file

		// Remember that Application.dataPath does NOT work with Android. Therefore we need to 
		// have the sqlite database file Duplicated on the Andriod AssetStreaming Folder
		// (Application.streamingAssetsPath (i think is the name) is a read only folder where
		// we can read files at runtime from

		// check if file exists in Application.persistentDataPath,   
		var filepath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);

		// Copy only when no file, or only an empty one, exists yet. Later runs keep their saved
		// changes, and a newer bundled database never replaces an existing copy.
		if (!File.Exists(filepath) || new FileInfo(filepath).Length == 0)
		{

			Debug.Log("Database not in Persistent path");

			// if it doesn't ->
			// open StreamingAssets directory and load the db -> 

			WWW udb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);

			// Spins until the read finishes, so the constructor blocks its thread until the bytes
			// are ready.
			while (!udb.isDone) { }
			// then save to Application.persistentDataPath

			File.WriteAllBytes(filepath, udb.bytes);
			Debug.Log("Database written");
		}
		//open it

		_connection = new SQLiteConnection(filepath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
	}
	
	
	//close the database connection
	public void closeDB()
	{
		// Clearing the field makes a second call do nothing. Any query after closing fails on the
		// null connection.
		if (_connection!=null)
		{
			_connection.Close();
			_connection = null;
		}
	}
	
	/// <summary>
	/// Values in ps are bound to the ? placeholders in order. Result columns are matched to fields
	/// by name.
	/// </summary>
	public List<Mixie> retriveMixieData(string query, params object[] ps)
	{
		SQLiteCommand cmd = _connection.CreateCommand(query, ps);
		return cmd.ExecuteQuery<Mixie>();
	}

	public List<userMixie> retriveUserMixieData(string query, params object[] ps)
	{
		SQLiteCommand cmd = _connection.CreateCommand(query, ps);
		return cmd.ExecuteQuery<userMixie>();
	}

	public List<attitudeDataClass> retriveAttitudeData(string query, params object[] ps)
	{
		SQLiteCommand cmd = _connection.CreateCommand(query, ps);
		return cmd.ExecuteQuery<attitudeDataClass>();
	}

	public List<text> retriveGameText(string query, params object[] ps)
	{
		SQLiteCommand cmd = _connection.CreateCommand(query, ps);
		return cmd.ExecuteQuery<text>();
	}

	public List<gameData> retriveGameData(string query, params object[] ps)
	{
		SQLiteCommand cmd = _connection.CreateCommand(query, ps);
		return cmd.ExecuteQuery<gameData>();
	}

	public int updateGameData(gameData dataToUpdate)
	{
		// Finds the row by primary key and returns how many rows changed, so 0 means no match.
		return _connection.Update(dataToUpdate);
	}
	
	public int UpdateMixieData(Mixie dollToUpdate)
	{
		return _connection.Update(dollToUpdate);
	}
	
	public int InsertMixieData(userMixie dollToUpdate)
	{
		return _connection.Insert(dollToUpdate);
	}
}
