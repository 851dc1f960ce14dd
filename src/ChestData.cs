/*
 * The cards that the chests won in battle give in one level range (ChestData/ChestDropRate, line n =
 * range n, range = (level - 1) / 10 + 1): the card ids of each rarity, and for each kind of chest the
 * weights of drawing a card of each rarity.
 */
using System.Collections.Generic;

public class ChestData
{
    public List<int> CommonCard;
    public List<int> RareCard;
    public List<int> EpicCard;
    public List<int> LegendaryCard;
    public float CommonWoodChestRatio, RareWoodChestRatio, EpicWoodChestRatio, LegendaryWoodChestRatio;
    public float CommonSilverChestRatio, RareSilverChestRatio, EpicSilverChestRatio, LegendarySilverChestRatio;
    public float CommonGoldChestRatio, RareGoldChestRatio, EpicGoldChestRatio, LegendaryGoldChestRatio;
    public float CommonMagicChestRatio, RareMagicChestRatio, EpicMagicChestRatio, LegendaryMagicChestRatio;
    public float CommonSuperMagicChestRatio, RareSuperMagicChestRatio, EpicSuperMagicChestRatio, LegendarySuperMagicChestRatio;

    // The ratios come in chest order (wood, silver, gold, magic, super magic), each as common, rare, epic, legendary.
    public ChestData(List<int> commonCard, List<int> rareCard, List<int> epicCard, List<int> legendaryCard, List<float> ratios)
    {
        CommonCard = commonCard;
        RareCard = rareCard;
        EpicCard = epicCard;
        LegendaryCard = legendaryCard;
        CommonWoodChestRatio = ratios[0]; RareWoodChestRatio = ratios[1]; EpicWoodChestRatio = ratios[2]; LegendaryWoodChestRatio = ratios[3];
        CommonSilverChestRatio = ratios[4]; RareSilverChestRatio = ratios[5]; EpicSilverChestRatio = ratios[6]; LegendarySilverChestRatio = ratios[7];
        CommonGoldChestRatio = ratios[8]; RareGoldChestRatio = ratios[9]; EpicGoldChestRatio = ratios[10]; LegendaryGoldChestRatio = ratios[11];
        CommonMagicChestRatio = ratios[12]; RareMagicChestRatio = ratios[13]; EpicMagicChestRatio = ratios[14]; LegendaryMagicChestRatio = ratios[15];
        CommonSuperMagicChestRatio = ratios[16]; RareSuperMagicChestRatio = ratios[17]; EpicSuperMagicChestRatio = ratios[18]; LegendarySuperMagicChestRatio = ratios[19];
    }
}
