// Stand-in for the TalkingData game analytics SDK's TDGAItem: items bought with virtual currency.
// Each call is printed with its arguments.
public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        TDGAFormat.Print("TDGAItem.OnPurchase", item, itemNumber, priceInVirtualCurrency);
    }
}
