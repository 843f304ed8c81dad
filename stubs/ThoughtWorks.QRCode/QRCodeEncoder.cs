namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
    }
}
