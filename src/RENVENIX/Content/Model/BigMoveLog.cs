namespace RENVENIX.Content.Model
{
    public class BigMoveLog
    {
    }
}
