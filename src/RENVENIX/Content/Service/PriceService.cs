/*
 * Declares an empty static class with no members or state.
 */
namespace RENVENIX.Content.Service
{
    public static class PriceService
    {
    }
}
