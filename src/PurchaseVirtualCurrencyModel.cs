/// <summary>
/// Purchase record; reason is sent as the item, with count and price.
/// </summary>
public class PurchaseVirtualCurrencyModel : BaseTalkingDataModel
{
    public double amountPrice;
    public int amount;
    public string reason;
}
