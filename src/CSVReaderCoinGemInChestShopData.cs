/*
 * Reads a CSV text asset of nine-column rows into CoinGemInChestShopData objects, skipping the
 * header line and keying each row by its 1-based position. Loading, line splitting and '&' list
 * parsing follow the same rules as CSVReaderChestInShopData: a string path goes through
 * Resources.Load, and unparsable numbers become 0.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderCoinGemInChestShopData  {
	
	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";
	
	public CSVReaderCoinGemInChestShopData() {}
static public Dictionary<int, CoinGemInChestShopData> Read(TextAsset data)
    {
        var list = new Dictionary<int, CoinGemInChestShopData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        // Empty or header-only text returns an empty dictionary.
        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {	
            list.Add(i, GetData(lines[i]));       			
        }
        return list;
    }
    static public Dictionary<int, CoinGemInChestShopData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    /// <summary>
    /// Column 0 is an '&amp;' list. Columns 1-4 and 5-8 are two runs of four single integers,
    /// passed to the constructor in file order. Fewer than nine columns throws, and extra columns
    /// are ignored.
    /// </summary>
    static CoinGemInChestShopData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);

        List<int> ids = new List<int> (Getdata (values[0]));
        int freeChestCoin;int.TryParse (values [1], out freeChestCoin);
        int rareChestCoin;int.TryParse (values [2], out rareChestCoin);
        int epicChestCoin;int.TryParse (values [3], out epicChestCoin);
        int legendaryChestCoin;int.TryParse (values [4], out legendaryChestCoin);
        int freeChestGem;int.TryParse (values [5], out freeChestGem);
        int rareChestGem;int.TryParse (values [6], out rareChestGem);
        int epicChestGem;int.TryParse (values [7], out epicChestGem);
        int legendaryChestGem;int.TryParse (values [8], out legendaryChestGem);
        return new CoinGemInChestShopData(ids,freeChestCoin,rareChestCoin,epicChestCoin,legendaryChestCoin,freeChestGem,rareChestGem,epicChestGem,legendaryChestGem);
    }
    
    /// <summary>
    /// Trims the cell first, so a blank cell gives an empty list. Each '&amp;' part that isn't an
    /// integer adds 0.
    /// </summary>
    static  List<int> Getdata(string input)
    {
        var list = new List<int>();

        input = input.Trim();
        if (input.Length == 0)
            return list;
        var parts = Regex.Split(input, SPLIT_AT);
        for (int i=0;i<parts.Length;i++)
        {
            int number;
            int.TryParse(parts[i], out number);
            list.Add(number);
        }
        return list;

    }
}
