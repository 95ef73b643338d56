/*
 * Calls the static PriceHandler methods directly, without a host or save file, and compares their
 * string results. Amounts below a million come back in full, while larger ones are cut to their
 * leading digits, so several expected values are lower than exact arithmetic would give. It also
 * checks the comparisons and the fill fraction on these strings.
 */
using Xunit;

// Job 19: the big numbers, in their short form (shown in full) and their long form (leading digits
// and a unit, or zeros for the dropped digits).
public class PriceHandlerTests
{
    [Fact]
    public void ShortAndLongNumbers()
    {
        Assert.Equal("123456", PriceHandler.PriceConverter("123456"));
        // 12345678901 is shown with two decimals of billions, so the digits after 12.34 are
        // dropped.
        Assert.Equal("12.34B", PriceHandler.PriceConverter("12345678901"));

        Assert.Equal("150", PriceHandler.priceMultiplier("100", 1.5f));
        Assert.Equal("1", PriceHandler.priceMultiplier("1", 0.2f));
        // 1234567 is kept as 1.23 million, so doubling it gives 2.46 million, written as 2460000
        // rather than 2469134.
        Assert.Equal("2460000", PriceHandler.priceMultiplier("1234567", 2));
        Assert.Equal("1800000", PriceHandler.priceMultiplier("1800000", 1));
        // Even with a multiplier of 1, 12345678 comes back as 12.34 million, written as 12340000.
        Assert.Equal("12340000", PriceHandler.priceMultiplier("12345678", 1));
        Assert.Equal("500000", PriceHandler.priceMultiplier("1000000", 0.5f));
        Assert.Equal("20000", PriceHandler.priceMultiplier("2000001", 0.01f));
        Assert.Equal("18000", PriceHandler.priceMultiplier("1800001", 0.01f));
        Assert.Equal("199000", PriceHandler.priceMultiplier("1144843", 0.1747f));
        Assert.Equal("250", PriceHandler.priceMultiplier("1000000", 0.00025f));

        Assert.Equal("600", PriceHandler.StrMultiplier("2", "300"));
        Assert.Equal("6000000", PriceHandler.StrMultiplier("2", "3000000"));
        // 10999999 is taken as 10.99 million, so multiplying by 100 gives 1099000000.
        Assert.Equal("1099000000", PriceHandler.StrMultiplier("100", "10999999"));

        // The division drops the remainder, so 100 divided by 3 gives 33.
        Assert.Equal("33", PriceHandler.priceDivider("100", "3"));
        Assert.Equal("40000000", PriceHandler.priceDivider("120000000", "3"));

        Assert.Equal("1100", PriceHandler.AddNumbers("100", "1000"));
        // The expected 13345670 instead of 13345678 shows that the last digit of 12345678 is
        // dropped before the million is added.
        Assert.Equal("13345670", PriceHandler.AddNumbers("12345678", "1000000"));
        // Adding 5 leaves 123456789 unchanged, because an addend this small is below the digits
        // that are kept.
        Assert.Equal("123456789", PriceHandler.AddNumbers("123456789", "5"));

        // Subtraction may go below zero and keeps the minus sign.
        Assert.Equal("-5", PriceHandler.SubtractNumbers("5", "10"));
        Assert.Equal("11345670", PriceHandler.SubtractNumbers("12345678", "1000000"));

        Assert.True(PriceHandler.IsPriceGreater("1000", "999"));
        Assert.False(PriceHandler.IsPriceGreater("500", "500"));
        Assert.True(PriceHandler.IsPriceGreater("2345678", "2345600"));
        // 2345678 is not greater than 2345670, because their last digits are not compared; 2345600
        // differs in a digit that is kept.
        Assert.False(PriceHandler.IsPriceGreater("2345678", "2345670"));
        Assert.True(PriceHandler.IsPriceLess("999", "1000"));
        Assert.True(PriceHandler.IsPriceLess("500", "600"));
        Assert.False(PriceHandler.IsPriceLess("2345678", "2345600"));

        // The second argument is divided by the first, so 25 of 100 gives 0.25, a part larger than
        // the whole gives 1, and 1 of 200000000 gives 0.
        Assert.Equal(0.25f, PriceHandler.GetFillAmmount("100", "25"));
        Assert.Equal(1, PriceHandler.GetFillAmmount("100", "2500"));
        Assert.Equal(0.5f, PriceHandler.GetFillAmmount("200000000", "100000000"), 3);
        Assert.Equal(0, PriceHandler.GetFillAmmount("200000000", "1"));
    }
}
