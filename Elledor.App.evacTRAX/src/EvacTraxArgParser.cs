/*
 * Declares the application's command-line options, two boolean flags and one string key, each with
 * a default and an alias. Typed properties read and write them through the base parser's name
 * lookup.
 */
using Elledor.Common.Startup.CommandLine;

namespace Elledor.App.evacTRAX
{
    sealed class EvacTraxArgParser : ArgParser
    {
        public EvacTraxArgParser()
        {
            // The registered name must match the string the property indexes by, and the argument
            // type must match the cast there, or the property accessors fail.
            AddArgument(new BooleanArgument("ForceCreateDbConfig", false, new[] { "dbconfig" }));
            AddArgument(new BooleanArgument("ForceCreateDb", false, new[] { "forcedb" }));
            // Defaults to string.Empty when the option is not given.
            AddArgument(new StringArgument("IDParserKey", string.Empty, new[] { "idparserkey" }));
        }

        public bool ForceCreateDbConfig
        {
            get { return ((BooleanArgument)this["ForceCreateDbConfig"]).Value; }
            set { ((BooleanArgument)this["ForceCreateDbConfig"]).Value = value; }
        }

        public bool ForceCreateDb
        {
            get { return ((BooleanArgument)this["ForceCreateDb"]).Value; }
            set { ((BooleanArgument)this["ForceCreateDb"]).Value = value; }
        }

        public string IDParserKey
        {
            get { return ((StringArgument)this["IDParserKey"]).Value; }
            set { ((StringArgument)this["IDParserKey"]).Value = value; }
        }
    }
}
