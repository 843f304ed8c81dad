namespace RENVENIX.Content.Service
{
    public class V_SubjectInfoService
    {
    }
}
