/*
 * The coins and gems that each chest bought in the shop gives in one level range
 * (ChestData/ChestShop/CoinAndGemChest/CoinAndGemShop, line n = range n). The reader passes a list
 * (the line's first field) and then eight numbers: the coins of the free, rare, epic and legendary
 * chest, then their gems. Nothing reads the list.
 */
using System.Collections.Generic;

public class CoinGemInChestShopData
{
    public int FreeChestCoin;
    public int RareChestCoin;
    public int EpicChestCoin;
    public int LegendaryChestCoin;
    public int FreeChestGem;
    public int RareChestGem;
    public int EpicChestGem;
    public int LegendaryChestGem;

    public CoinGemInChestShopData(List<int> ids, int freeChestCoin, int rareChestCoin, int epicChestCoin, int legendaryChestCoin,
        int freeChestGem, int rareChestGem, int epicChestGem, int legendaryChestGem)
    {
        FreeChestCoin = freeChestCoin;
        RareChestCoin = rareChestCoin;
        EpicChestCoin = epicChestCoin;
        LegendaryChestCoin = legendaryChestCoin;
        FreeChestGem = freeChestGem;
        RareChestGem = rareChestGem;
        EpicChestGem = epicChestGem;
        LegendaryChestGem = legendaryChestGem;
    }
}
