// Stand-in for the TalkingData game analytics SDK's TDGAVirtualCurrency: virtual currency the
// player is given. Each call is printed with its arguments.
public static class TDGAVirtualCurrency
{
    public static void OnReward(double virtualCurrencyAmount, string reason)
    {
        TDGAFormat.Print("TDGAVirtualCurrency.OnReward", virtualCurrencyAmount, reason);
    }
}
