namespace RENVENIX.Content.Model
{
    public class EmployApply
    {
    }
}
