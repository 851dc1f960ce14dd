// Reads ChestData/CoinChest and ChestData/ExpChest: one line per map level (1..60), keyed by that level.
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class ReadCSVCoinExpRewardChest  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public ReadCSVCoinExpRewardChest() {}
static public Dictionary<int, RewardChestData> Read(TextAsset data)
    {
        var list = new Dictionary<int, RewardChestData>();
        // Trailing CR/LF is trimmed first, so a final newline does not add an empty row.
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        // An empty file or one with only a header gives an empty dictionary.
        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, RewardChestData> Read(string file)
    {
        // file is a Resources path without an extension. If no TextAsset is found there, the "as"
        // cast passes null on to Read.
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static RewardChestData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // Only the first column is read. A value that does not parse becomes 0, because TryParse
        // writes 0 on failure.
        int value;int.TryParse (values [0], out value);
        return new RewardChestData(value);
    }
}
