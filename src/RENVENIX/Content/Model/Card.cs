/*
 * Card has no members, so an instance carries no data at all.
 */
namespace RENVENIX.Content.Model
{
    public class Card
    {
    }
}
