/*
 * Loads skill rows from a CSV text asset into SkillDataCsv objects keyed by 1-based row position,
 * skipping the header. SkillData, also declared here, is a separate holder of five public fields
 * filled by its constructor.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class SkillData
{
    public int SkillId;
    public int SkillRange;
    public float RateAction;
    public string Type;
    public float RateAttack;

    public SkillData(int skillId, int skillRange, float rateAction, string type,float rateAttack)
    {
        this.SkillId = skillId;
        this.SkillRange = skillRange;
        this.RateAction = rateAction;
        this.Type = type;
        this.RateAttack = rateAttack;
    }
}

public class CSVReaderSkillInfoData : MonoBehaviour {

    static public readonly string SPLIT_RE = ",";
    static public readonly string SPLIT_AT = "&";
    static public readonly string LINE_SPLIT_RE = @"\n";

    public static Dictionary<int, SkillDataCsv> Read(TextAsset data)
    {
        var list = new Dictionary<int, SkillDataCsv>();
        var lines = Regex.Split(data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if (lines.Length <= 1)
        {

            return list;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            list.Add(i, GetData(lines[i]));
        }
        return list;
    }
    static public Dictionary<int, SkillDataCsv> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read(data);
    }
    /// <summary>
    /// Column 0 is the id, 0 if unparsable, and column 1 is the name as written. Column 2 goes to
    /// UltiGenerics.SplitSkillInfo, but since every comma splits the row, only the text up to the
    /// next comma reaches it. Later columns are ignored.
    /// </summary>
    static SkillDataCsv GetData(string input)
    {
        var values = Regex.Split(input, SPLIT_RE);
        int id;
        int.TryParse(values[0], out id);
        string name = values[1];
        List<string> infos = UltiGenerics.SplitSkillInfo(values[2]);

        return new SkillDataCsv(id, name, infos);
    }   
}
