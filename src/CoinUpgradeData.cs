// The coins that upgrading a card of one rarity from one level costs (CoinUpgarde/<rarity>; list index = card level).
public class CoinUpgradeData
{
    public int CoinUpgade;

    public CoinUpgradeData(int _coinUpgade)
    {
        CoinUpgade = _coinUpgade;
    }
}
