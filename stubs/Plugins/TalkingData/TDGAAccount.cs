// Stand-in for the TalkingData game analytics SDK's TDGAAccount: the player's account and what
// the game sets on it. Every call is printed with the account id and its arguments.
public class TDGAAccount
{
    private readonly string accountId;

    private TDGAAccount(string accountId)
    {
        this.accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        TDGAFormat.Print("TDGAAccount.SetAccount", accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetAccountType", type);
    }

    public void SetAccountName(string accountName)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetAccountName", accountName);
    }

    public void SetLevel(int level)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetLevel", level);
    }

    public void SetGender(Gender gender)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetGender", gender);
    }

    public void SetAge(int age)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetAge", age);
    }

    public void SetGameServer(string gameServer)
    {
        TDGAFormat.Print("TDGAAccount[" + accountId + "].SetGameServer", gameServer);
    }
}
