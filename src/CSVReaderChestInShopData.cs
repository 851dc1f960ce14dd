/*
 * Turns a CSV text asset into a dictionary of ChestInShopData, with one entry per data row.
 * Read(string) loads the asset from Resources and passes it to Read(TextAsset), which drops the
 * header and hands each remaining line to GetChestData. GetChestData splits the line on commas
 * into 37 columns, parsing single-number cells with int.TryParse and '&'-separated cells through
 * Getdata.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderChestInShopData  {
	
	/// <summary>
	/// These are used as Regex.Split patterns. A plain comma with no quote handling means a cell
	/// that contains a comma shifts every later column.
	/// </summary>
	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";
	
	public CSVReaderChestInShopData() {}
static public Dictionary<int, ChestInShopData> Read(TextAsset data)
    {
        var list = new Dictionary<int, ChestInShopData>();
        // Only the trailing '\r' and '\n' of the whole text are trimmed, so a final newline adds
        // no row. Inner lines of a CRLF file keep their '\r' on the last cell, which Getdata's
        // Trim removes.
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        // Starting at 1 skips the header, and keys are line indices, so the first data row is key
        // 1 and keys can't collide. Empty or header-only text has already returned an empty
        // dictionary above. A blank inner line has only one column and throws in GetChestData.
        for (int i = 1; i < lines.Length; i++) {	
            list.Add(i, GetChestData(lines[i]));       			
        }
        return list;
    }
    /// <summary>
    /// The path is relative to a Resources folder and has no extension. If nothing loads, or the
    /// asset isn't a TextAsset, the cast yields null and Read(TextAsset) throws on data.text.
    /// </summary>
    static public Dictionary<int, ChestInShopData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static ChestInShopData GetChestData(string input)
    {
        // Column 0 is a list. Columns 1-32 form four blocks, each of four lists followed by four
        // single integers. Columns 33-36 are lists. A row with fewer than 37 columns throws
        // IndexOutOfRangeException, and extra columns are ignored.
        var values = Regex.Split (input, SPLIT_RE);

        List<int> ids = new List<int> (Getdata (values[0]));
        List<int> numberCardCommon = new List<int> (Getdata(values[1]));
        List<int> numberCardRare = new List<int>(Getdata(values[2]));
        List<int> numberCardEpic = new List<int>(Getdata(values[3]));
        List<int> numberCardLegend = new List<int>(Getdata(values[4]));
        int freeCommonRate;int.TryParse (values [5], out freeCommonRate);
        int freeRareRate;int.TryParse (values [6], out freeRareRate);
        int freeEpicRate;int.TryParse (values [7], out freeEpicRate);
        int freeLegendRate;int.TryParse (values [8], out freeLegendRate);
        List<int> numberCardCommonChestRare = new List<int>(Getdata(values[9]));
        List<int> numberCardRareChestRare = new List<int>(Getdata(values[10]));
        List<int> numberCardEpicChestRare = new List<int>(Getdata(values[11]));
        List<int> numberCardLegendChestRare = new List<int>(Getdata(values[12]));
        int blueCommonRate;int.TryParse (values [13], out blueCommonRate);
        int blueRareRate;int.TryParse (values [14], out blueRareRate);
        int blueEpicRate;int.TryParse (values [15], out  blueEpicRate);
        int blueLegendRate;int.TryParse (values [16], out  blueLegendRate);
        List<int> numberCardCommonChestEpic = new List<int>(Getdata(values[17]));
        List<int> numberCardRareChestEpic = new List<int>(Getdata(values[18]));
        List<int> numberCardEpicChestEpic = new List<int>(Getdata(values[19]));
        List<int> numberCardLegendChestEpic = new List<int>(Getdata(values[20]));
        int violetCommonRate;int.TryParse (values [21], out  violetCommonRate);
        int violetRareRate;int.TryParse (values [22], out  violetRareRate);
        int violetEpicRate;int.TryParse (values [23], out  violetEpicRate);
        int violetLegendRate;int.TryParse (values [24], out  violetLegendRate);
        List<int> numberCardCommonChestLegend = new List<int>(Getdata(values[25]));
        List<int> numberCardRareChestLegend = new List<int>(Getdata(values[26]));
        List<int> numberCardEpicChestLegend = new List<int>(Getdata(values[27]));
        List<int> numberCardLegendChestLegend = new List<int>(Getdata(values[28]));
        int redCommonRate;int.TryParse (values [29], out  redCommonRate);
        int redRareRate;int.TryParse (values [30], out  redRareRate);
        int redEpicRate;int.TryParse (values [31], out  redEpicRate);
        int redLegendRate;int.TryParse (values [32], out  redLegendRate);
        List<int> commonCards = new List<int>(Getdata(values[33]));
        List<int> rareCards = new List<int>(Getdata(values[34]));
        List<int> epicCards = new List<int>(Getdata(values[35]));
        List<int> legendCards = new List<int>(Getdata(values[36]));
        return new ChestInShopData(ids,numberCardCommon,numberCardRare,numberCardEpic,numberCardLegend,freeCommonRate,freeRareRate,freeEpicRate,freeLegendRate,numberCardCommonChestRare,numberCardRareChestRare,numberCardEpicChestRare,numberCardLegendChestRare,blueCommonRate,blueRareRate,blueEpicRate,blueLegendRate,numberCardCommonChestEpic,numberCardRareChestEpic,numberCardEpicChestEpic,numberCardLegendChestEpic,violetCommonRate,violetRareRate,violetEpicRate,violetLegendRate,numberCardCommonChestLegend,numberCardRareChestLegend,numberCardEpicChestLegend,numberCardLegendChestLegend,redCommonRate,redRareRate,redEpicRate,redLegendRate,commonCards,rareCards,epicCards,legendCards);
    }
    /// <summary>
    /// Trims the cell, then splits on '&amp;': "3&amp;5&amp;7" gives [3,5,7], a blank cell gives an
    /// empty list, and "3&amp;x" gives [3,0] because an unparsable part adds 0.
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
