using System;

namespace Elledor.Common.Startup.CommandLine
{
        /// <summary>
        /// The interface for all CommandLineParser arguments.
        /// </summary>
        public interface IArgument
        {
            /// <summary>
            /// The name of the command (short and long) to parser for.
            /// </summary>
            string Name { get; set; }

            /// <summary>
            /// The underlying type of the argument (i.e. bool)
            /// </summary>
            Type ArgType { get; }

            /// <summary>
            /// The value of the argument
            /// </summary>
            object ArgValue { get; set; }

            /// <summary>
            /// The default value of the argument
            /// </summary>
            object ArgDefaultValue { get; set; }

            /// <summary>
            /// Any aliases to <see cref="Name"/>
            /// </summary>
            string[] Aliases { get; set; }

            /// <summary>
            /// Parse the command line argument, matching <see cref="Name"/> to <paramref name="value"/>.
            /// </summary>
            /// <param name="value">The value of the argument.</param>
            /// <returns><c>true</c> or <c>false</c></returns>
            bool Parse(string value);

            /// <summary>
            /// Reset this argument back to it's default defined values.
            /// </summary>
            void Reset();
        }

}
