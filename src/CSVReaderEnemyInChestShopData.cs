/*
 * Builds EnemyInChestShopData objects from a CSV text asset, one per row after the header, keyed
 * by 1-based row position. Each row alternates a single integer and an '&'-separated integer list
 * four times, and these pairs feed the constructor in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderEnemyInChestShopData  {
	
	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";
	
	public CSVReaderEnemyInChestShopData() {}
static public Dictionary<int, EnemyInChestShopData> Read(TextAsset data)
    {
        var list = new Dictionary<int, EnemyInChestShopData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {	
            list.Add(i, GetData(lines[i]));       			
        }
        return list;
    }
    static public Dictionary<int, EnemyInChestShopData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    /// <summary>
    /// Even columns 0, 2, 4 and 6 are single integers, 0 when unparsable. Odd columns 1, 3, 5 and 7
    /// are lists. A row with fewer than eight columns throws.
    /// </summary>
    static EnemyInChestShopData GetData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);
        int idCommon;int.TryParse (values [0], out idCommon);
        List<int> rateCommonReduction = new List<int> (Getdata (values[1]));
        int idRare;int.TryParse (values [2], out idRare);
        List<int> rateRareReduction = new List<int> (Getdata (values[3]));
        int idEpic;int.TryParse (values [4], out idEpic);
        List<int> rateEpicReduction = new List<int> (Getdata (values[5]));
        int idLegendary;int.TryParse (values [6], out idLegendary);
        List<int> rateLegendaryReduction = new List<int> (Getdata (values[7]));
        return new EnemyInChestShopData(idCommon,rateCommonReduction,idRare,rateRareReduction,idEpic,rateEpicReduction,idLegendary,rateLegendaryReduction);
    }
    
    /// <summary>
    /// Unlike the list parsers of the other readers, this one is public. "10&amp;20" gives [10,20],
    /// a blank cell gives an empty list, and non-numeric parts add 0.
    /// </summary>
    public static List<int> Getdata(string input)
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
