namespace RENVENIX.Content.Service
{
    public class WorkClothes
    {
    }
}
