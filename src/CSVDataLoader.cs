/*
 * Loads the game's tab-separated configuration tables and fills GameData and TORVORO.data() with
 * diggers, actions, daily rewards, global values and world parts. The text comes from an
 * AES-encrypted copy under the save folder "data/" when that copy exists and decrypts; otherwise
 * it comes from the bundled Resources asset of the same name. loadData reads the diggers file as
 * titled sections: it buffers each section's rows in tempData and hands them to a section parser
 * when a row with an empty first cell ends the section. loadWorldData builds the world-part list
 * from a second file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using System.Globalization;
using AvoEx;

public class CSVDataLoader {

	/// <summary>
	/// Holds the rows of the section being read. Row 0 gates the columns and later rows are fields,
	/// with the key in cell 0, the type code in cell 1 and one item per column from index 2. Each
	/// parser clears it afterwards.
	/// </summary>
	private List<string[]> tempData;

	//MAIN
	internal static string checkAndLoadFileFromLocal(string fileName, byte[] vector) {
		if (!TORVOROFilesUtils.ExistSave (fileName, "data/")) {
			TextAsset originalAsset = Resources.Load<TextAsset>("Data/"+fileName);
			return originalAsset.text;
		}
		byte[] rawJsonData = TORVOROFilesUtils.LoadFastBinary (fileName, "data/");
		// if file exist but empty load from local
		if (rawJsonData == null) {
			TextAsset originalAsset = Resources.Load<TextAsset>("Data/"+fileName);
			return originalAsset.text;
		}
		rawJsonData = AesEncryptor.DecryptIV(rawJsonData,vector);
		// if failed decrypt (cos has bad IV) load from local
		if (rawJsonData == null) {
			TextAsset originalAsset = Resources.Load<TextAsset>("Data/"+fileName);
			return originalAsset.text;
		}
		return Encoding.UTF8.GetString(rawJsonData);
	}

	public static void testLoadCSVData(byte[] vector, int world) {
		CSVDataLoader loaderForWorld = new CSVDataLoader ();
		// The world data is tagged with world 0 whatever file number is loaded.
		loaderForWorld.loadWorldData (checkAndLoadFileFromLocal ("Digger2 - World"+world, vector), 0);
	}

	public static void loadCSVData(byte[] vector) {
		CSVDataLoader loaderMain = new CSVDataLoader ();
		// Cleared before parsing, so a reload does not append a second copy of the tables.
		GameData.clearLoadedData ();
		loaderMain.loadData (checkAndLoadFileFromLocal ("Digger2 - Diggers", vector));
		int world = 0;
		// Without a player or a save, world 0's parts are loaded.
		if (PlayerController.get () != null && PlayerController.world() != null) {
			world = PlayerController.world ().world;
		}
		//load world0 data or saved world data
		CSVDataLoader loaderForWorld = new CSVDataLoader ();
		loaderForWorld.loadWorldData (checkAndLoadFileFromLocal ("Digger2 - World"+world, vector), world);
	}

	public static void reloadCSVDataForWorld(byte[] vector, int newWorld) {
		CSVDataLoader loaderForWorld = new CSVDataLoader ();
		loaderForWorld.loadWorldData (checkAndLoadFileFromLocal ("Digger2 - World"+newWorld, vector), newWorld);
	}
		
	public void loadData(string loadedAsset) {
		if (loadedAsset == null) {
			return;
		}
		long startTime = TORVOROUtils.getTimeInMiliseconds();
		CSVData data = CSVData.None;
		// Files saved with CRLF split here; if that yields one line or an empty first line, plain
		// LF is tried instead.
		string[] lines = loadedAsset.Split (new string[] { "\r\n" }, StringSplitOptions.None);
		// if there is only one line try other delimetr
		if (lines == null || lines.Length <= 1 || lines[0].Length == 0) {
			lines = loadedAsset.Split (new string[] { "\n" }, StringSplitOptions.None);
		}
		for (int i = 0; i < lines.Length; i++) {
			string[] splitedLine = lines[i].Split('\t');
			int firstCellLength = splitedLine[0].Length;
			// A row with an empty first cell closes the open section and runs its parser; a
			// section not followed by such a row is never parsed. DAILY rows are only buffered and
			// then dropped.
			if (firstCellLength == 0 && data != CSVData.None) {
				switch(data) {
				case CSVData.Actions:
					parseActions();
					break;
				case CSVData.Diggers:
					parseDiggers();
					break;
				case CSVData.Rewards:
					parseRewards();
					break;
				case CSVData.Daily:
					if (tempData != null) {
						tempData.Clear ();
					}
					break;
				}
				data = CSVData.None;
			} else if (firstCellLength != 0) {
				// Outside any section, a non-empty first cell is checked as a section title.
				// Unknown titles keep the state at None, and the title row itself is never
				// buffered.
				if (data == CSVData.None) {
					string word1 = splitedLine[0];
					if (word1 == "GLOBAL") {
						data = CSVData.Global;
					} else if(word1 == "ACTIONS") {
						data = CSVData.Actions;
					} else if(word1 == "DIGGER") {
						data = CSVData.Diggers;
					} else if(word1 == "REWARDS") {
						data = CSVData.Rewards;
					} else if(word1 == "DAILY") {
						data = CSVData.Daily;
					}
				} else if (data == CSVData.Global) {
					// Global rows are applied at once in key, type, value column order, so nothing
					// is buffered for GLOBAL.
					parseGlobalData(splitedLine[0], splitedLine[2], splitedLine[1]);
				} else {
					addToTemp(splitedLine);
				}
			} else {
				continue;
			}
		}
		long endTime = TORVOROUtils.getTimeInMiliseconds();
		TORVORO.i ("Digger parsing time: " + (endTime - startTime));
	}
		 
	/// <summary>
	/// Uses the first two buffered rows, whose names label the two values. Each column from index 2
	/// up to the first empty one is one reward set. Each cell must list at least 18 comma-separated
	/// ints, one per day, and produces RewardData for days 1 to 18; the first number in a column
	/// becomes day 1's value.
	/// </summary>
	private void parseRewards() {
		int counter = tempData[0].Length;
		for (int i = 2; i < counter; i++) {
			if (i > 1 && tempData[0][i].Length == 0) {
				break;
			}
			List<RewardData> aSingleSetOfRewards = new List<RewardData> ();
			string columnNameFirst = tempData[0][0];
			int[] valuesFirst = toInt(tempData[0][i]);

			string columnNameSecond = tempData[1][0];
			int[] valuesSecound = toInt(tempData[1][i]);
			for (int value = 0; value < 18; value++) {
				RewardData rewardForDay = new RewardData();
				rewardForDay.addInt ("day", value+1);
				rewardForDay.addInt (columnNameFirst, valuesFirst [value]);
				rewardForDay.addInt (columnNameSecond, valuesSecound [value]);
				aSingleSetOfRewards.Add (rewardForDay);
			}
			GameData.rewardsArray.Add (aSingleSetOfRewards);
		}
		tempData.Clear ();
	}

	/// <summary>
	/// Row 0 cells act as switches: an empty cell ends the scan and "0" skips that column. Every
	/// row from 1 is copied as a field into one DiggerData per remaining column.
	/// </summary>
	private void parseDiggers() {
		int counter = tempData[0].Length;
		for (int i = 2; i < counter; i++) {
			DiggerData itemDig = new DiggerData ();
			if (tempData[0][i].Length == 0) {
				break;
			}
			if (tempData[0][i] == "0") {
				continue;
			}

			for (int j = 1; j < tempData.Count; j++) {
				string key = tempData[j][0];
				string type = tempData[j][1];
				string value = tempData[j][i];
				addFromCSV (key, value, type, itemDig);
			}
			GameData.diggersArray.Add (itemDig);
		}
		tempData.Clear ();
	}

	private void addToTemp(string[] value) {
		if (tempData == null) {
			tempData = new List<string[]> ();
		}
		tempData.Add (value);
	}

	private void parseActions() {
		int counter = tempData[0].Length;
		for (int i = 2; i < counter; i++) {
			ActionData itemAction = new ActionData ();
			if (tempData[0][i].Length == 0) {
				break;
			}
			if (tempData[0][i] == "0") {
				continue;
			}

			// Fields are filled from rows 1 onward. The type set after this loop adds the parsed
			// ID to GameIds.ActionMine, so it depends on that field being filled here.
			for (int j = 1; j < tempData.Count; j++) {
				string key = tempData[j][0];
				string type = tempData[j][1];
				string value = tempData[j][i];
				addFromCSV (key, value, type, itemAction);
			}
			//set type
			itemAction.type = GameIds.ActionMine + itemAction.ID;
			GameData.actionsArray.Add (itemAction);
		}
		tempData.Clear ();
	}

	/// <summary>
	/// An empty cell is skipped with a warning, which leaves that field unset on the item rather
	/// than zero.
	/// </summary>
	private void addFromCSV(string key, string value, string type, TORVOROInterfaceData whereAdd) {
		if (value.Length == 0) {
			TORVORO.w ("Skiping specyfic: " + key + " is empty");
			return;
		}
		// Type codes: a/ai are int arrays, af float arrays, i int, f float, s string. Floats are
		// written with a dot, whatever the device's culture.
		if (type == "a" || type == "ai") {
			whereAdd.addIArray (key, toInt(value));
		} else if (type == "af") {
			whereAdd.addFArray (key, toFloat(value));
		} else if (type == "i") {
			whereAdd.addInt (key, Int32.Parse (value));
		} else if (type == "f") {
			whereAdd.addFloat (key, float.Parse (value, CultureInfo.InvariantCulture));
		} else if (type == "s") {
			whereAdd.addString (key, value);
		} else {
			TORVORO.e ("Unsuported type: "+type + " withKey " + key);
		}
	}

	/// <summary>
	/// Accepts the same type codes as addFromCSV but stores into the global data, plus c1 for
	/// weighted reward tables.
	/// </summary>
	private void parseGlobalData(string key, string value, string type) {
		if (value.Length == 0) {
			TORVORO.w ("Skiping global: " + key + " is empty");
			return;
		}
		if (type == "a" || type == "ai") {
			TORVORO.data().addIArray (key, toInt(value));
		} else if (type == "i") {
			TORVORO.data().addInt (key, Int32.Parse (value));
		} else if (type == "f") {
			TORVORO.data().addFloat (key, float.Parse (value, CultureInfo.InvariantCulture));
		} else if (type == "af") {
			TORVORO.data().addFArray (key, toFloat(value));
		} else if (type == "s") {
			TORVORO.data().addString (key, value);
		} else if(type == "c1") {
			addRewardsRandomTable (key, value); 
		} else {
			TORVORO.e ("Unsuported global type: "+type + " withKey " + key);
		}
	}

	/// <summary>
	/// The value has the form "id,number|id,number", and entries without exactly two parts are
	/// skipped. The key dailyRewardsGlobalList feeds the global table and any other key feeds the
	/// in-game table. The target list is re-sorted ascending by randVal after each call.
	/// </summary>
	private void addRewardsRandomTable(string key, string value) {
		string[] entries = value.Split ('|');
		bool isGlobalTable = key == "dailyRewardsGlobalList" ? true : false;
		for (int i = 0; i < entries.Length; i++) {
			string[] item = entries[i].Split (',');
			if (item == null || item.Length != 2) {
				continue;
			}
			RandomRewardsData itemData = new RandomRewardsData ( (GameIds) int.Parse(item [0]), int.Parse(item [1]));
			if (isGlobalTable) {
				GameData.randomGlobalData.Add (itemData);
			} else {
				GameData.randomGameData.Add (itemData);
			}
		}
		// sort
		if (isGlobalTable) {
			GameData.randomGlobalData = GameData.randomGlobalData.OrderBy (o => o.randVal).ToList();
		} else {
			GameData.randomGameData = GameData.randomGameData.OrderBy (o => o.randVal).ToList();
		}

	}

	/// <summary>
	/// Removes only double-quote characters; every other character passes through.
	/// </summary>
	public string removeSpecialCharacters(string str) {
		StringBuilder sb = new StringBuilder();
		foreach (char c in str) {
			if (c != '"') {
				sb.Append(c);
			}
		}
		return sb.ToString();
	}

	public void loadWorldData(string loadedAsset, int worldID) {
		if (loadedAsset == null) {
			return;
		}
		// Each call replaces the world-part list, so only one world's parts are held at a time.
		GameData.worldPartArray = new List<WorldData> ();
		long startTime = TORVOROUtils.getTimeInMiliseconds();
		CSVData data = CSVData.None;
		string[] lines = loadedAsset.Split (new string[] { "\r\n" }, StringSplitOptions.None);
		// if there is only one line try other delimetr
		if (lines == null || lines.Length <= 1 || lines[0].Length == 0) {
			lines = loadedAsset.Split (new string[] { "\n" }, StringSplitOptions.None);
		}
		for (int i = 0; i < lines.Length; i++) {
			string[] splitedLine = lines[i].Split('\t');
			if (splitedLine[0].Length == 0) {
				continue;
			}
			// Every row with a non-empty first cell needs at least four cells. A row with empty
			// third and fourth cells is a title: "WT" switches to world-type mode for the rest of
			// the file, and any other title leaves the mode unchanged.
			if (splitedLine[2].Length == 0 && splitedLine[3].Length == 0) {
				if (splitedLine[0] == "WT") {
					data = CSVData.WorldTypes;
				}
			} else if(data == CSVData.WorldTypes) {
				// Data rows need at least five cells; cells 6 to 8 are optional and passed as null
				// when absent.
				WorldData newWorld = new WorldData(
					Int32.Parse(splitedLine[0]),
					splitedLine[1],
					splitedLine[2],
					splitedLine[3],
					splitedLine[4],
					splitedLine.Length >= 6 ? splitedLine[5] : null,
					splitedLine.Length >= 7 ? splitedLine[6] : null,
					splitedLine.Length >= 8 ? splitedLine[7] : null,
					worldID
				);
				if (newWorld != null) {
					GameData.worldPartArray.Add(newWorld);
				}
			}
		}
		long endTime = TORVOROUtils.getTimeInMiliseconds();
		TORVORO.i ("World time: " + (endTime - startTime));
	}

	/// <summary>
	/// Splits on commas and parses each piece, so "1,2,3" gives [1, 2, 3]; an empty or non-numeric
	/// piece throws.
	/// </summary>
	private int[] toInt(string dataInput) {
		string[] splitedString = dataInput.Split (',');
		int[] result = new int[splitedString.Length];
		for (int i = 0; i < splitedString.Length; i++) {
			result [i] = Int32.Parse (splitedString[i]);
		}
		return result;
	}

	/// <summary>
	/// Only "1" is true; any other piece, including "true", is false.
	/// </summary>
	private bool[] toBool(string dataInput) {
		string[] splitedString = dataInput.Split (',');
		bool[] result = new bool[splitedString.Length];
		for (int i = 0; i < splitedString.Length; i++) {
			if (splitedString[i] == "1") {
				result[i] = true;
			} else {
				result[i] = false;
			}
		}
		return result;
	}

	private long[] toLong(string dataInput) {
		string[] splitedString = dataInput.Split (',');
		long[] result = new long[splitedString.Length];
		for (int i = 0; i < splitedString.Length; i++) {
			result [i] = long.Parse (splitedString[i]);
		}
		return result;
	}

	private float[] toFloat(string dataInput) {
		string[] splitedString = dataInput.Split (',');
		float[] result = new float[splitedString.Length];
		for (int i = 0; i < splitedString.Length; i++) {
			// Every f is removed and parsing is culture-independent, so "0.5f,2" gives [0.5, 2].
			result [i] = float.Parse (splitedString[i].Replace("f", TORVOROUtils.emptyString), CultureInfo.InvariantCulture);
		}
		return result;
	}
}
