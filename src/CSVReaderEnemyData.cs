// Reads Data/DataEnemy: one line per enemy id (1..MaxEnemyCount-1), keyed by that id. Target, Skill and
// LevelUpgradeSkill are lists separated by "&".
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Turns a CSV text asset into enemy stats. Read(string) loads it from Resources, and
/// Read(TextAsset) drops the header and keys each later line by its position, counting from 1.
/// GetData reads thirteen comma fields into an Enemydata. The key is the line number, not the id
/// column, so the two match only when the rows are listed in id order starting at 1.
/// </summary>
public class CSVReaderEnemyData  {

	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";

	public CSVReaderEnemyData() {}
static public Dictionary<int, Enemydata> Read(TextAsset data)
    {
        var list = new Dictionary<int, Enemydata>();
        // The trailing line breaks are trimmed, so a final newline adds no empty line.
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, Enemydata> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static Enemydata GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        // An id that doesn't parse becomes 0 instead of throwing.
        int id;int.TryParse (values [0], out id);
        string type = values[1];
        string kindOfEnemy = values[2];
        string typeHero = values[3];
        List<string> target = new List<string>(Regex.Split(values[4], SPLIT_AT));
        // bool.Parse takes "true" or "false" in any letter case and throws on anything else.
        bool isAttackRange = bool.Parse(values[5]);
        // Floats are read with invariant culture, so a decimal point works whatever the device
        // locale.
        float mana = float.Parse(values[6], CultureInfo.InvariantCulture);
        float reloadTime = float.Parse(values[7], CultureInfo.InvariantCulture);
        float moveSpeed = float.Parse(values[8], CultureInfo.InvariantCulture);
        float attackRange = float.Parse(values[9], CultureInfo.InvariantCulture);
        float timeBetweenAttack = float.Parse(values[10], CultureInfo.InvariantCulture);
        List<int> skill = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[11]));
        List<int> levelUpgradeSkill = new List<int>(CSVReaderEnemyInChestShopData.Getdata(values[12]));
        return new Enemydata(id, type, kindOfEnemy, typeHero, target, isAttackRange, mana, reloadTime, moveSpeed, attackRange, timeBetweenAttack, skill, levelUpgradeSkill);
    }
}
