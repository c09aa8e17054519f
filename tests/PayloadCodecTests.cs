using System.Text;
using App.Packing;
using Xunit;

public class PayloadCodecTests
{
    [Fact]
    public void SealedPayloadOpensEqual()
    {
        byte[] data = Encoding.UTF8.GetBytes("north passes three hearts to east; east leads the two of clubs");
        string sealedText = PayloadCodec.SealBytes("table key", data);

        Assert.NotNull(sealedText);
        Assert.Equal(data, PayloadCodec.OpenBytes("table key", sealedText));
        Assert.Equal("queen of spades", PayloadCodec.OpenText("table key", PayloadCodec.SealAsciiText("table key", "queen of spades")));
    }

    [Fact]
    public void ChangedByteInSealedPayloadIsRefused()
    {
        byte[] data = Encoding.UTF8.GetBytes("north passes three hearts to east; east leads the two of clubs");
        char[] sealedText = PayloadCodec.SealBytes("table key", data).ToCharArray();
        int middle = sealedText.Length / 2;
        sealedText[middle] = sealedText[middle] == 'A' ? 'B' : 'A';

        Assert.Null(PayloadCodec.OpenBytes("table key", new string(sealedText)));
    }
}
