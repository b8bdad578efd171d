/*
 * Checks the MoneyTools arithmetic on numbers kept as decimal strings, some longer than a long can
 * hold, and how those numbers are shown.
 */
using Xunit;

// The big-number money rules that every price, reward and balance goes through.
public class MoneyToolsTests
{
    [Theory]
    [InlineData("999", "999")]
    [InlineData("1234", "1.23k")]
    [InlineData("1234567", "1.23m")]
    [InlineData("1234567890", "1.23b")]
    [InlineData("-5", "0")]
    [InlineData("1234567890123456789012345678", "")]
    public void GetValue_ShowsThreeDigitsOrATruncatedSuffix(string value, string shown)
    {
        // 1234 shows as 1.23k, not 1.24k, so the suffix form truncates to two decimals; -5 shows
        // as 0, and the 28-digit value gives an empty string.
        Assert.Equal(shown, MoneyTools.GetValue(value));
    }

    [Theory]
    [InlineData("97", "88", "185")]
    [InlineData("1", "999", "1000")]
    [InlineData("123456789012345678901234567890", "1", "123456789012345678901234567891")]
    public void Longadd_CarriesAcrossDigits(string a, string b, string sum)
    {
        // The 30-digit case exceeds long, so the sum must come from the strings; 1 + 999 checks a
        // carry that lengthens the result.
        Assert.Equal(sum, MoneyTools.longadd(a, b));
    }

    [Theory]
    [InlineData("1000", "999", "1")]
    [InlineData("12", "12", "0")]
    [InlineData("5", "12", "-7")]
    [InlineData("120", "130", "-10")]
    public void Longsub_BorrowsAndGoesNegative(string a, string b, string difference)
    {
        // 12 - 12 gives "0", not an empty string, and 5 - 12 gives "-7", a signed difference.
        Assert.Equal(difference, MoneyTools.longsub(a, b));
    }

    [Theory]
    [InlineData("1.5", "20", "30")]
    [InlineData("100", "0.5", "50")]
    public void TwoMultiply_HandlesDecimals(string a, string b, string product)
    {
        // Decimal inputs give whole products with no trailing fraction.
        Assert.Equal(product, MoneyTools.TwoMultiply(a, b));
    }
}
