namespace RENVENIX.Content.Service
{
    public class UserDriverJobCheckService
    {
    }
}
