// Reads ChestData/ChestDropRate: one line per level range (1..6), keyed by that range: the card ids of
// each rarity ("&" lists), then the 20 weights of the battle chests (see ChestData).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Turns a CSV text asset into chest drop data for each level range. Read(string) loads it from
/// Resources, and Read(TextAsset) skips the header and keys each later line by its position,
/// counting from 1. GetData splits a line on commas into four card-id lists and the chest weights.
/// </summary>
public class CSVReaderChestInfomation  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderChestInfomation() {}
static public Dictionary<int, ChestData> Read(TextAsset data)
    {
        var list = new Dictionary<int, ChestData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        // A file with only the header, or with nothing, gives an empty dictionary.
        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, ChestData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static ChestData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        List<int> commonCard = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[0]));
        List<int> rareCard = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[1]));
        List<int> epicCard = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[2]));
        List<int> legendaryCard = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[3]));
        List<float> ratios = new List<float>();
        // Columns 4 through 23 hold the 20 weights, so a line with fewer than 24 fields throws.
        for (int i = 4; i < 24; i++)
        {
            // Invariant culture reads "0.5" the same under any device locale; a weight that
            // doesn't parse throws a FormatException.
            ratios.Add(float.Parse(values[i], CultureInfo.InvariantCulture));
        }
        return new ChestData(commonCard, rareCard, epicCard, legendaryCard, ratios);
    }
}
