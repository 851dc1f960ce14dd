// Reads CoinUpgarde/<rarity>: one line per card level from 0 (list index = level), the coins that upgrading from it costs.
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class ReadCSVCoinUpgrade  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public ReadCSVCoinUpgrade() {}
static public List<CoinUpgradeData> Read(TextAsset data)
    {
        var list = new List<CoinUpgradeData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        // An empty file or one with only a header gives an empty list.
        if(lines.Length <= 1) {

            return list;
        }
        // Line i is stored at index i - 1, so the first row after the header is level 0 and the
        // list index equals the level.
        for (int i = 1; i < lines.Length; i++) {
            list.Add(GetData(lines[i]));
        }
        return list;
    }
    static public List<CoinUpgradeData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static CoinUpgradeData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // Only the first column is read. A cost that does not parse becomes 0 coins.
        int coin;int.TryParse (values [0], out coin);
        return new CoinUpgradeData(coin);
    }
}
