using System.Linq;
using App.Display;
using App.Packing;
using Xunit;

public class TextWrapperTests
{
    [Fact]
    public void LongLineWrapsAtTheGivenWidthWithoutCuttingWords()
    {
        const string text = "the moon was shot in the last round, so every other seat took twenty six";
        Font font = new Font();
        TextLine[] lines = TextWrapper.WrapText(text, 150f, 1f, font);

        Assert.True(lines.Length > 1);
        Assert.All(lines, line => Assert.True(line.MeasuredWidth <= 150f, line.COL));
        Assert.Equal(text, string.Join(" ", lines.Select(line => line.COL)));
        Assert.All(lines, line => Assert.DoesNotContain(line.COL.Split(' '), word => !text.Split(' ').Contains(word)));
    }

    // A run with no split character after the first break is broken too, with no character lost;
    // such a break keeps the overflowing character, so a line may pass the width by one character.
    [Fact]
    public void RunWithoutSplitCharactersAfterABreakIsBrokenAtTheWidth()
    {
        string text = "moon " + new string('m', 60);
        Font font = new Font();
        TextLine[] lines = TextWrapper.WrapText(text, 150f, 1f, font);

        Assert.True(lines.Length > 2);
        Assert.All(lines, line => Assert.True(line.MeasuredWidth <= 150f + font.A('m', false, true), line.COL));
        Assert.Equal(text.Replace(" ", ""), string.Concat(lines.Select(line => line.COL)));
    }

    [Fact]
    public void ShortLineStaysWholeAndNoFontGivesNothing()
    {
        Font font = new Font();
        Assert.Equal("two of clubs", Assert.Single(TextWrapper.WrapText("two of clubs", 500f, 1f, font)).COL);
        Assert.Null(TextWrapper.WrapText("hearts", 100f, 1f, null));
    }
}
