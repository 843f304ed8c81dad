namespace RENVENIX.Content.Service
{
    public class SnapOrderTblService
    {
    }
}
