using System;
using Elledor.Common.ReadParsing;
using Xunit;

namespace Foundation.Tests
{
    public class ReadParsingTests
    {
        /// <summary>
        /// Takes only input equal to Takes, throws when Takes is "throw", and counts every attempt
        /// in Calls.
        /// </summary>
        class Parser : ReadParser
        {
            public readonly string Takes;
            public int Calls;
            public Parser(string takes) { Takes = takes; }
            public override Type[] InputTypes { get { return new[] { typeof(string) }; } }
            public override bool Parse(ReadParserInput input, ReadParserResult result)
            {
                Calls++;
                if (Takes == "throw") throw new InvalidOperationException("bad read");
                if (input.GetReadDataAsString() != Takes) return false;
                result.Result = Takes;
                return true;
            }
        }

        [Fact]
        public void ParsersAreTriedInOrdinalOrderAndTheFirstTakerWins()
        {
            var manager = new ReadParserManager();
            var late = new Parser("A");
            var early = new Parser("B");
            var alsoA = new Parser("A");
            Assert.True(manager.AddParser(late, 5));
            Assert.True(manager.AddParser(early, 1));
            Assert.True(manager.AddParser(alsoA, 9));
            // Ordinal 5 is already taken, so a second parser there is refused even though it is a
            // different instance.
            Assert.False(manager.AddParser(new Parser("A"), 5));

            var result = manager.Parse(new ReadParserInput(1, "string", "A"));

            // Ordinal 1 is tried first and fails, ordinal 5 takes "A", and ordinal 9 is never
            // called, though it would match.
            Assert.Same(late, result.Parser);
            Assert.Equal(1, early.Calls);
            Assert.Equal(0, alsoA.Calls);
        }

        [Fact]
        public void NoTakerReportsNoParsersFoundWithTheInput()
        {
            var manager = new ReadParserManager();
            manager.AddParser(new Parser("A"), 1);
            var input = new ReadParserInput(1, "bytes", new[] { (byte)'Z' });

            var result = manager.Parse(input);

            Assert.Null(result.Parser);
            Assert.Equal(ReadParserResult.ParseCode.NoParsersFound, result.ResultCode);
            Assert.Equal(ReadParserResult.ParseType.Unknown, result.ResultType);
            // When no parser takes the read, the input itself is handed back as the result.
            Assert.Same(input, result.Result);
        }

        [Fact]
        public void AParserThatThrowsEndsTheParseAsAnError()
        {
            var manager = new ReadParserManager();
            var thrower = new Parser("throw");
            var next = new Parser("A");
            manager.AddParser(thrower, 1);
            manager.AddParser(next, 2);

            var result = manager.Parse(new ReadParserInput(1, "string", "A"));

            Assert.Equal(ReadParserResult.ParseCode.ParserException, result.ResultCode);
            // The parser's exception is wrapped, with the original as InnerException, and the
            // parse stops before ordinal 2.
            Assert.IsType<InvalidOperationException>(result.Error.InnerException);
            Assert.Equal(0, next.Calls);
        }

        [Fact]
        public void AddParserByNameRefusesATypeThatIsNoParser()
        {
            var manager = new ReadParserManager();
            // A type that is no parser and a type that cannot be resolved both raise the same load
            // exception.
            Assert.Throws<ReadParserLoadException>(() => manager.AddParser("System.String", 1));
            Assert.Throws<ReadParserLoadException>(() => manager.AddParser("No.Such.Parser, Nowhere", 2));
        }

        [Fact]
        public void RemoveParserByIdDisposesOnlyThatParser()
        {
            var manager = new ReadParserManager();
            var a = new Parser("A");
            var b = new Parser("B");
            manager.AddParser(a, 1);
            manager.AddParser(b, 2);

            // One parser is removed. It loses its Parent, and b stays registered.
            Assert.Equal(1, manager.RemoveParser(a));

            Assert.Null(a.Parent);
            Assert.Equal(new IReadParser[] { b }, manager.GetParsers());
        }
    }
}
