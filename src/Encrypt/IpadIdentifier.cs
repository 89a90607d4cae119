/*
 * Writes a fixed identifier string into the ref argument and returns it.
 */
namespace Eldeto.Encrypt
{
    class IpadIdentifier
    {
        public static string GetIpadIdentifier(ref string identifier)
        {
            identifier = "031ae94588e705af546e1ce40b666664";
            return identifier;
        }
    }
}
