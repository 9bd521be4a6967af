/*
 * Declares an empty internal class with no fields or members.
 */
namespace Drarevan.Reflection.Discovery.Search
{
    class AttributeSearchCriteria
    {
    }
}
