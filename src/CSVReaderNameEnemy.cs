// Reads Language/Languger: one line per enemy id (1..MaxEnemyCount-1), keyed by that id, with the card's name.
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Builds a dictionary of NameEnemyData from a text resource: the string overload loads the asset
/// and passes it to the TextAsset overload, which splits it into lines and hands each line after
/// the first to GetData.
/// </summary>
public class CSVReaderNameEnemy  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderNameEnemy() {}
static public Dictionary<int, NameEnemyData> Read(TextAsset data)
    {
        var list = new Dictionary<int, NameEnemyData>();
        // Trimming trailing line ends first keeps a final newline from adding an empty entry.
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, NameEnemyData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static NameEnemyData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // Only the first comma-separated field is used.
        return new NameEnemyData(values[0]);
    }
}
