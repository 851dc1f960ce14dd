// Reads CardData/CardInShop: one line per level range (1..6), keyed by that range (see CardInShopData).
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Turns a CSV text asset into shop card data for each level range. Read(string) loads the asset
/// from Resources and passes it to Read(TextAsset). That method skips the header line and sends
/// each later line to GetData, keying the result by the line's position. GetData reads twelve comma
/// fields in a fixed order: four card-id lists, four rates, then four cost lists.
/// </summary>
public class CSVReaderCardInShopData  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderCardInShopData() {}
static public Dictionary<int, CardInShopData> Read(TextAsset data)
    {
        var list = new Dictionary<int, CardInShopData>();
        // The trailing line breaks are trimmed first, so a final newline doesn't add an empty line
        // that GetData would fail to parse.
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        // A file with only the header, or with nothing, gives an empty dictionary.
        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            // Keys follow line order: the first line after the header gets key 1, so no key
            // repeats.
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, CardInShopData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static CardInShopData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        List<int> commonCards = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[0]));
        List<int> rareCards = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[1]));
        List<int> epicCards = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[2]));
        List<int> legendCards = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[3]));
        // A rate that doesn't parse as an int stays 0 instead of throwing.
        int commonRate;int.TryParse (values [4], out commonRate);
        int rareRate;int.TryParse (values [5], out rareRate);
        int epicRate;int.TryParse (values [6], out epicRate);
        int legendRate;int.TryParse (values [7], out legendRate);
        List<int> costCommons = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[8]));
        List<int> costRares = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[9]));
        List<int> costEpics = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[10]));
        List<int> costLegendaris = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[11]));
        return new CardInShopData(commonCards, rareCards, epicCards, legendCards, commonRate, rareRate, epicRate, legendRate, costCommons, costRares, costEpics, costLegendaris);
    }
}
