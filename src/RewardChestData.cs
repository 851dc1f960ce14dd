// The coins or experience (ChestData/CoinChest, ChestData/ExpChest) that winning one level rewards.
public class RewardChestData
{
    public int Value;

    public RewardChestData(int _value)
    {
        Value = _value;
    }
}
