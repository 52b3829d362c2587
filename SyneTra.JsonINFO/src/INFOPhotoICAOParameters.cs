/*
 * Declares a class with no members, so it serializes as an empty JSON object.
 */
namespace SyneTra.JsonINFO
{
    public class INFOPhotoICAOParameters
    {
    }
}
