namespace RENVENIX.Common
{
    public class ImgThumbnail
    {
    }
}
