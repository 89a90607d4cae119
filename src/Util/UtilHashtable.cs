/*
 * Builds a Hashtable from alternating key and value arguments.
 */
using System.Collections;

namespace Eldeto.Util
{
    public static class UtilHashtable
    {
        public static Hashtable Hash(params object[] args)
        {
            Hashtable hashTable = new Hashtable(args.Length / 2);
            if (args.Length % 2 != 0)
            {  // Checking that there is an even number of arguments
                // An odd argument count is logged and returns null, so callers must check for
                // null.
                UtilLog.LogError("Tween Error: Hash requires an even number of arguments!");
                return null;
            }
            else
            {
                // Hash("a", 1, "b", 2) maps a to 1 and b to 2; Hashtable.Add throws on a repeated
                // or null key.
                for (int i = 0; i < args.Length - 1; i += 2)
                {
                    hashTable.Add(args[i], args[i + 1]);
                }

                return hashTable;
            }
        }
    }
}
