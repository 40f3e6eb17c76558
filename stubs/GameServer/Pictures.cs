// Part of the game server stand-in: its pictures (banners, icons, the invite code) are PNG QR codes of the
// text that they stand for.
using QRCoder;

static class Pictures
{
    public static byte[] Png(string text)
    {
        return new PngByteQRCode(new QRCodeGenerator().CreateQrCode(text, QRCodeGenerator.ECCLevel.M)).GetGraphic(4);
    }
}
