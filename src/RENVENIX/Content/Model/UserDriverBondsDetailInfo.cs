namespace RENVENIX.Content.Model
{
    public class UserDriverBondsDetailInfo
    {
    }
}
