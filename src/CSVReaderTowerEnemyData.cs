// Reads LevelgamePlan/LevelMapTowerEnemy: one line per map level (1..60), keyed by that level, with the
// level of the enemy's tower (a key of Data/DataExp).
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderTowerEnemyData  {

    // The enemy tower of one map level.
    public class LevelTowerEnemy
    {
        public int GSLevelTower;

        public LevelTowerEnemy(int _gsLevelTower)
        {
            GSLevelTower = _gsLevelTower;
        }
    }

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderTowerEnemyData() {}
static public Dictionary<int, LevelTowerEnemy> Read(TextAsset data)
    {
        var list = new Dictionary<int, LevelTowerEnemy>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, LevelTowerEnemy> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static LevelTowerEnemy GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        int gsLevelTower;int.TryParse (values [0], out gsLevelTower);
        return new LevelTowerEnemy(gsLevelTower);
    }
}
