namespace RENVENIX.Content.Service
{
    public class C_CarResourcesService
    {
    }
}
