namespace RENVENIX.Content.Model
{
    public class EmployOrder
    {
    }
}
