// Reads Data/DataExp and TutorialData/TowerHealthTutorial: one line per tower level (= user level) from 1,
// keyed by that level: tower health and the experience the next user level needs.
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderTowerData  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderTowerData() {}
static public Dictionary<int, TowerData> Read(TextAsset data)
    {
        var list = new Dictionary<int, TowerData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, TowerData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static TowerData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        int level;int.TryParse (values [0], out level);
        int health;int.TryParse (values [1], out health);
        int expUpgrade;int.TryParse (values [2], out expUpgrade);
        return new TowerData(level, health, expUpgrade);
    }
}
