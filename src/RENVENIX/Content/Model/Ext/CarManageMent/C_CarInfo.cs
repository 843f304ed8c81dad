namespace RENVENIX.Content.Model.Ext.CarManageMent
{
    public class C_CarInfo
    {
    }
}
