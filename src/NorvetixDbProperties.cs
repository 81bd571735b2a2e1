/*
 * The module-wide table prefix and schema that ConfigureNorvetix starts from: with no caller prefix
 * the terminal table is NorvetixDevs, in the provider's default schema.
 */
namespace Zalvotia.Ics.Face.Norvetix
{
    public static class NorvetixDbProperties
    {
        public static string DbTablePrefix { get; set; } = "";

        public static string DbSchema { get; set; } = null;
    }
}
