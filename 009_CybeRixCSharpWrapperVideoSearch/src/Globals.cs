/*
 * Holds the shared date-time format "o", the round-trip ISO 8601 pattern.
 */
namespace CybeRix.CSharpWrapper.VideoSearch
{
    public class Globals
    {
        public const string StringFormatter = "o";
    }
}
