/*
 * The card shop of one level range (CardData/CardInShop, line n = range n): the card ids of each rarity,
 * the weights of offering a card of each rarity, and each rarity's prices, one per purchase of the same card.
 */
using System.Collections.Generic;

public class CardInShopData
{
    public List<int> CommonCards;
    public List<int> RareCards;
    public List<int> EpicCards;
    public List<int> LegendCards;
    public int CommonRate;
    public int RareRate;
    public int EpicRate;
    public int LegendRate;
    public List<int> CostCommons;
    public List<int> CostRares;
    public List<int> CostEpics;
    public List<int> CostLegendaris;

    public CardInShopData(List<int> commonCards, List<int> rareCards, List<int> epicCards, List<int> legendCards,
        int commonRate, int rareRate, int epicRate, int legendRate,
        List<int> costCommons, List<int> costRares, List<int> costEpics, List<int> costLegendaris)
    {
        CommonCards = commonCards;
        RareCards = rareCards;
        EpicCards = epicCards;
        LegendCards = legendCards;
        CommonRate = commonRate;
        RareRate = rareRate;
        EpicRate = epicRate;
        LegendRate = legendRate;
        CostCommons = costCommons;
        CostRares = costRares;
        CostEpics = costEpics;
        CostLegendaris = costLegendaris;
    }
}
