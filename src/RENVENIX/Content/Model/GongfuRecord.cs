namespace RENVENIX.Content.Model
{
    public class GongfuRecord
    {
    }
}
