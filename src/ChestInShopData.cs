/*
 * The chests sold in the shop in one level range (ChestData/ChestShop/ChestShop, line n = range n). The
 * reader passes 37 values in five groups. Each of the first four is one chest - free (wood), blue
 * (silver, "ChestRare"), violet (gold, "ChestEpic"), red (magic, "ChestLegend") - and holds the numbers
 * of cards of each rarity that the chest gives (lists; the first entry counts), then the weights of
 * drawing each rarity. The free chest's group starts with one more list, which nothing reads. The fifth
 * group is the card ids of each rarity.
 */
using System.Collections.Generic;

public class ChestInShopData
{
    public List<int> NumberCardCommon, NumberCardRare, NumberCardEpic, NumberCardLegend;
    public int FreeCommonRate, FreeRareRate, FreeEpicRate, FreeLegendRate;
    public List<int> NumberCardCommonChestRare, NumberCardRareChestRare, NumberCardEpicChestRare, NumberCardLegendChestRare;
    public int BlueCommonRate, BlueRareRate, BlueEpicRate, BlueLegendRate;
    public List<int> NumberCardCommonChestEpic, NumberCardRareChestEpic, NumberCardEpicChestEpic, NumberCardLegendChestEpic;
    public int VioletCommonRate, VioletRareRate, VioletEpicRate, VioletLegendRate;
    public List<int> NumberCardCommonChestLegend, NumberCardRareChestLegend, NumberCardEpicChestLegend, NumberCardLegendChestLegend;
    public int RedCommonRate, RedRareRate, RedEpicRate, RedLegendRate;
    public List<int> CommonCards, RareCards, EpicCards, LegendCards;

    public ChestInShopData(List<int> ids,
        List<int> numberCardCommon, List<int> numberCardRare, List<int> numberCardEpic, List<int> numberCardLegend,
        int freeCommonRate, int freeRareRate, int freeEpicRate, int freeLegendRate,
        List<int> numberCardCommonChestRare, List<int> numberCardRareChestRare, List<int> numberCardEpicChestRare, List<int> numberCardLegendChestRare,
        int blueCommonRate, int blueRareRate, int blueEpicRate, int blueLegendRate,
        List<int> numberCardCommonChestEpic, List<int> numberCardRareChestEpic, List<int> numberCardEpicChestEpic, List<int> numberCardLegendChestEpic,
        int violetCommonRate, int violetRareRate, int violetEpicRate, int violetLegendRate,
        List<int> numberCardCommonChestLegend, List<int> numberCardRareChestLegend, List<int> numberCardEpicChestLegend, List<int> numberCardLegendChestLegend,
        int redCommonRate, int redRareRate, int redEpicRate, int redLegendRate,
        List<int> commonCards, List<int> rareCards, List<int> epicCards, List<int> legendCards)
    {
        NumberCardCommon = numberCardCommon; NumberCardRare = numberCardRare; NumberCardEpic = numberCardEpic; NumberCardLegend = numberCardLegend;
        FreeCommonRate = freeCommonRate; FreeRareRate = freeRareRate; FreeEpicRate = freeEpicRate; FreeLegendRate = freeLegendRate;
        NumberCardCommonChestRare = numberCardCommonChestRare; NumberCardRareChestRare = numberCardRareChestRare;
        NumberCardEpicChestRare = numberCardEpicChestRare; NumberCardLegendChestRare = numberCardLegendChestRare;
        BlueCommonRate = blueCommonRate; BlueRareRate = blueRareRate; BlueEpicRate = blueEpicRate; BlueLegendRate = blueLegendRate;
        NumberCardCommonChestEpic = numberCardCommonChestEpic; NumberCardRareChestEpic = numberCardRareChestEpic;
        NumberCardEpicChestEpic = numberCardEpicChestEpic; NumberCardLegendChestEpic = numberCardLegendChestEpic;
        VioletCommonRate = violetCommonRate; VioletRareRate = violetRareRate; VioletEpicRate = violetEpicRate; VioletLegendRate = violetLegendRate;
        NumberCardCommonChestLegend = numberCardCommonChestLegend; NumberCardRareChestLegend = numberCardRareChestLegend;
        NumberCardEpicChestLegend = numberCardEpicChestLegend; NumberCardLegendChestLegend = numberCardLegendChestLegend;
        RedCommonRate = redCommonRate; RedRareRate = redRareRate; RedEpicRate = redEpicRate; RedLegendRate = redLegendRate;
        CommonCards = commonCards; RareCards = rareCards; EpicCards = epicCards; LegendCards = legendCards;
    }
}
