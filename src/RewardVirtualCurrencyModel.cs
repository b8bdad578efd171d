/// <summary>
/// Virtual currency reward record: the amount received and why.
/// </summary>
public class RewardVirtualCurrencyModel : BaseTalkingDataModel
{
    public double amount;
    public string reason;
}
