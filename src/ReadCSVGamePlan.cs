// Reads LevelgamePlan/Gameplan<level> and TutorialData/Gameplan<n>: the turns of one level, in order.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text.RegularExpressions;

public class ReadCSVGamePlan  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public ReadCSVGamePlan() {}
static public List<GamePlan> Read(TextAsset data)
    {
        var list = new List<GamePlan>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        // Rows are kept in file order after the header, so the list order is the order of the
        // turns.
        for (int i = 1; i < lines.Length; i++) {
            list.Add(GetData(lines[i]));
        }
        return list;
    }
    static public List<GamePlan> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static GamePlan GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // The enemy id and level are parsed leniently and become 0 when unreadable. Time and
        // timeScale use float.Parse, which throws on bad text or a missing column. The invariant
        // culture makes "." the decimal separator on any device locale, so "1.5" reads as 1.5
        // everywhere.
        int idEnemy;int.TryParse (values [0], out idEnemy);
        int levelEnemy;int.TryParse (values [1], out levelEnemy);
        float time = float.Parse(values[2], CultureInfo.InvariantCulture);
        float timeScale = float.Parse(values[3], CultureInfo.InvariantCulture);
        return new GamePlan(idEnemy, levelEnemy, time, timeScale);
    }
}
