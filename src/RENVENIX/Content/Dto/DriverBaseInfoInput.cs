namespace RENVENIX.Content.Dto
{
    public class DriverBaseInfoInput
    {
    }
}
