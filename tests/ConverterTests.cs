using Xunit;

public class ConverterTests
{
    [Fact]
    public void LoadsAShippedLevelWithItsStones()
    {
        int[,] level = Converter.LoadLevel("2");

        Assert.Equal(7, level.GetLength(0));
        Assert.Equal(7, level.GetLength(1));
        Assert.Equal(2, level[0, 1]);
        Assert.Equal(0, level[1, 1]);
    }
}
