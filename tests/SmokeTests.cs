using Xunit;

public class SmokeTests
{
    [Fact]
    public void MainStarts()
    {
        var play = new Play().Run("wait 1\nshow\n");
        Assert.Contains("PlayerData", play.Log);
    }
}
