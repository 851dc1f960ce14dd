// Reads EnemyData/<id>: one line per card level from 1 (health, damage, cards needed to reach that level).
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text.RegularExpressions;

public class ReadEnemyLevelData  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public ReadEnemyLevelData() {}
static public List<EnemyLevelData> Read(TextAsset data)
    {
        var list = new List<EnemyLevelData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        // Line i lands at index i - 1, so the row for card level L sits at index L - 1. For
        // example, level 1's health, damage and cards are at index 0.
        for (int i = 1; i < lines.Length; i++) {
            list.Add(GetData(lines[i]));
        }
        return list;
    }
    static public List<EnemyLevelData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static EnemyLevelData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // All three columns use float.Parse with the invariant culture. A row with fewer than
        // three fields or non-numeric text throws instead of giving 0, and "." is always the
        // decimal separator.
        float health = float.Parse(values[0], CultureInfo.InvariantCulture);
        float damage = float.Parse(values[1], CultureInfo.InvariantCulture);
        float cardUpgrade = float.Parse(values[2], CultureInfo.InvariantCulture);
        return new EnemyLevelData(health, damage, cardUpgrade);
    }
}
