using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class CSVReaderChestInShopData  {
	
	static public readonly string SPLIT_RE = ",";
	static public readonly string SPLIT_AT = "&";
	static public readonly string LINE_SPLIT_RE = @"\n";
	
	public CSVReaderChestInShopData() {}
static public Dictionary<int, ChestInShopData> Read(TextAsset data)
    {
        var list = new Dictionary<int, ChestInShopData>();
        var lines = Regex.Split (data.text.TrimEnd('\r', '\n'), LINE_SPLIT_RE);

        if(lines.Length <= 1) {

            return list;
        }
        for (int i = 1; i < lines.Length; i++) {	
            list.Add(i, GetChestData(lines[i]));       			
        }
        return list;
    }
    static public Dictionary<int, ChestInShopData> Read(string file)
    {
        var data = Resources.Load(file) as TextAsset;
        return Read (data);
    }
    static ChestInShopData GetChestData(string input)
    {
        var values = Regex.Split (input, SPLIT_RE);

        List<int> listIdCommonReduction = new List<int> (Getdata (values[0]));
        List<int> listRateCommonReduction = new List<int> (Getdata(values[1]));
        List<int> listIdRareReduction = new List<int>(Getdata(values[2]));
        List<int> listRateRareReduction = new List<int>(Getdata(values[3]));
        List<int> listIdEpicReduction = new List<int>(Getdata(values[4]));
        int rateEpicReduction;int.TryParse (values [5], out rateEpicReduction);
        int idEpicCenterReduction;int.TryParse (values [6], out idEpicCenterReduction);
        int rateEpicCenterReduction;int.TryParse (values [7], out rateEpicCenterReduction);
        int idLegendReduction;int.TryParse (values [8], out idLegendReduction);
        List<int> listIdCommonGreen = new List<int>(Getdata(values[9]));
        List<int> listRateCommonGreen = new List<int>(Getdata(values[10]));
        List<int> listIdRareGreen = new List<int>(Getdata(values[11]));
        List<int> listRateRareGreen = new List<int>(Getdata(values[12]));
        int rateEpicGreen;int.TryParse (values [13], out rateEpicGreen);
        int idEpicCenterGreen;int.TryParse (values [14], out idEpicCenterGreen);
        int rateEpicCenterGreen;int.TryParse (values [15], out  rateEpicCenterGreen);
        int idLegendGreen;int.TryParse (values [16], out  idLegendGreen);
        List<int> listIdCommonFastenBelt = new List<int>(Getdata(values[17]));
        List<int> listRateCommonFastenBelt = new List<int>(Getdata(values[18]));
        List<int> listIdRareFastenBelt = new List<int>(Getdata(values[19]));
        List<int> listRateRareFastenBelt = new List<int>(Getdata(values[20]));
        int rateEpicFastenBelt;int.TryParse (values [21], out  rateEpicFastenBelt);
        int idEpicCenterFastenBelt;int.TryParse (values [22], out  idEpicCenterFastenBelt);
        int rateEpicCenterFastenBelt;int.TryParse (values [23], out  rateEpicCenterFastenBelt);
        int idLegendFastenBelt;int.TryParse (values [24], out  idLegendFastenBelt);
        List<int> listIdCommonAtm = new List<int>(Getdata(values[25]));
        List<int> listRateCommonAtm = new List<int>(Getdata(values[26]));
        List<int> listIdRareAtm = new List<int>(Getdata(values[27]));
        List<int> listRateRareAtm = new List<int>(Getdata(values[28]));
        int rateEpicAtm;int.TryParse (values [29], out  rateEpicAtm);
        int idEpicCenterAtm;int.TryParse (values [30], out  idEpicCenterAtm);
        int rateEpicCenterAtm;int.TryParse (values [31], out  rateEpicCenterAtm);
        int idLegendAtm;int.TryParse (values [32], out  idLegendAtm);
        List<int> listIdCommonRare = new List<int>(Getdata(values[33]));
        List<int> listRateCommonRare = new List<int>(Getdata(values[34]));
        List<int> listIdRareRare = new List<int>(Getdata(values[35]));
        List<int> listRateRareRare = new List<int>(Getdata(values[36]));
        return new ChestInShopData(listIdCommonReduction,listRateCommonReduction,listIdRareReduction,listRateRareReduction,listIdEpicReduction,rateEpicReduction,idEpicCenterReduction,rateEpicCenterReduction,idLegendReduction,listIdCommonGreen,listRateCommonGreen,listIdRareGreen,listRateRareGreen,rateEpicGreen,idEpicCenterGreen,rateEpicCenterGreen,idLegendGreen,listIdCommonFastenBelt,listRateCommonFastenBelt,listIdRareFastenBelt,listRateRareFastenBelt,rateEpicFastenBelt,idEpicCenterFastenBelt,rateEpicCenterFastenBelt,idLegendFastenBelt,listIdCommonAtm,listRateCommonAtm,listIdRareAtm,listRateRareAtm,rateEpicAtm,idEpicCenterAtm,rateEpicCenterAtm,idLegendAtm,listIdCommonRare,listRateCommonRare,listIdRareRare,listRateRareRare);
    }
    static  List<int> Getdata(string input)
    {
        var list = new List<int>();

        input = input.Trim();
        if (input.Length == 0)
            return list;
        var parts = Regex.Split(input, SPLIT_AT);
        for (int i=0;i<parts.Length;i++)
        {
            int temp;
            int.TryParse(parts[i], out temp);
            list.Add(temp);
        }
        return list;

    }

}
