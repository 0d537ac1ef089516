/*
 * Compiles and steps small scripts in the engine with a host object bound as the constant ifc, and
 * checks the values the scripts report through it. Each test writes its script into a fresh
 * temporary folder, where an import finds lib.txt. Run then registers the host class, compiles,
 * adds the constant and steps the domain until it stops. It completes the host's one pending
 * operation after fifty steps so that scripts which poll it can finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ScriptEngine;
using Xunit;

namespace Tests.ScriptEngine
{
    /// <summary>
    /// The object a script reaches as the constant "ifc", as the main program hands it its server.
    /// </summary>
    public class TestHost
    {
        /// <summary>
        /// Collects every Report call in order; Run returns this list, so it holds what one test's
        /// scripts reported.
        /// </summary>
        public List<object> Reported = new List<object>();
        public AsyncOperationResult Pending;

        public void Report(int value) { Reported.Add(value); }
        public void Report(decimal value) { Reported.Add(value); }

        /// <summary>
        /// Hands out an operation still in the Issued state, with Value set to the length of the
        /// name, so "flow" yields 4; Run later marks it Done.
        /// </summary>
        [AsyncOperation]
        public AsyncOperationResult BeginMeasure(string name)
        {
            Pending = new AsyncOperationResult();
            Pending.ID = AsyncOperationResult.NextID;
            Pending.State = AsyncOperationState.Issued;
            Pending.ReturnValues.Add("Value", name.Length);
            return Pending;
        }
    }

    public class ScriptEngineTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "scriptengine-" + Guid.NewGuid().ToString("N"));
        readonly TestHost host = new TestHost();

        public ScriptEngineTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Loads, compiles and runs main.txt the way IFCBase does, finishing the host's pending
        /// operation after the script has waited on it for a while. Returns the reported values.
        /// </summary>
        List<object> Run(string main, string lib = null)
        {
            File.WriteAllText(Path.Combine(dir, "main.txt"), main);
            if (lib != null)
                File.WriteAllText(Path.Combine(dir, "lib.txt"), lib);
            Runtime runtime = new Runtime();
            runtime.ImportPath = dir;
            // The ifc constant added below declares its Type as TestHost, which this registration
            // supplies.
            runtime.ClassTypes.Add("TestHost", new ClassTypeImplementation(typeof(TestHost)));
            runtime.Files.Add(ScriptFile.Load(Path.Combine(dir, "main.txt")));
            runtime.ProcessScriptFiles();
            runtime.Compile();

            RuntimeValue ifc = new RuntimeValue();
            ifc.Name = "ifc";
            ifc.Type = "TestHost";
            ifc.IsConstant = true;
            ifc.Data = new ClassRuntimeData(host);
            runtime.Domain.Constants.Add(ifc);
            runtime.Domain.Run();
            int steps = 0, waited = 0;
            // Steps are counted toward 50 only once an operation is pending, and then it is
            // completed exactly once; the step cap turns a script that never ends into a failure
            // instead of a hang.
            while (runtime.Domain.Step())
            {
                Assert.True(++steps < 100000, "the script does not end");
                if (host.Pending != null && ++waited == 50)
                    host.Pending.State = AsyncOperationState.Done;
            }
            return host.Reported;
        }

        [Fact]
        public void RunsScriptWithImportRecordFunctionsLoopsAndHostCalls()
        {
            string main = @"import lib;
record Point { integer x; integer y; }
constant integer LIMIT = 5;

[integer sum, integer count] = total(integer a, integer b) {
    sum = a + b;
    count = 2;
}

= main() {
    integer acc = 0;
    for (integer k = 0; k < 10; k++) {
        if (k == LIMIT) {
            break;
        }
        acc = acc + k;
    }
    ifc.Report(acc);
    integer i = 0;
    while (true) {
        i++;
        if (i >= 3) break;
    }
    ifc.Report(i);
    Point p = Point.new();
    p.x = twice(LIMIT);
    ifc.Report(p.x);
    integer s;
    integer c;
    [s, c] = total(4, 6);
    ifc.Report(s * c);
    asyncresult op = ifc.BeginMeasure(""flow"");
    integer polls = 0;
    while (!op.IsCompleted()) {
        polls++;
    }
    ifc.Report(op.GetResult(""Value""));
    ifc.Report(polls);
}
";
            string lib = @"[integer r] = twice(integer v) {
    r = v * 2;
}
";
            List<object> reported = Run(main, lib);

            // The for loop stops at k == 5 after adding 0 to 4 for 10, the while loop leaves i at
            // 3, twice(5) = 10, total(4, 6) gives 10 * 2 = 20, and "flow" has length 4.
            Assert.Equal(new object[] { 10, 3, 10, 20, 4 }, reported.GetRange(0, 5));
            // The poll count depends on stepping, but the loop must have run at least once before
            // the operation was completed.
            Assert.True((int)reported[5] > 0);
        }

        [Fact]
        public void NegativeConstantsKeepTheirSign()
        {
            Assert.Equal(new object[] { -3, -2.5m }, Run(@"constant integer N = -3;
constant decimal D = -2.5;
= main() { ifc.Report(N); ifc.Report(D); }
"));
        }

        [Fact]
        public void ProgramOfOnlyMainRuns()
        {
            Assert.Equal(new object[] { 7 }, Run("= main() { ifc.Report(7); }\n"));
        }

        [Fact]
        public void SingleUnnamedReturnTypeLoads()
        {
            Assert.Equal(new object[] { 1 }, Run(@"integer = f() { return; }
= main() { integer x = f(); ifc.Report(1); }
"));
        }

        [Fact]
        public void HexLiteralsAreRead()
        {
            // 0x1F is 31 and 0XfF is 255, so the prefix and the digits are read in either case.
            Assert.Equal(new object[] { 31, 255 }, Run("= main() { integer h = 0x1F; ifc.Report(h); ifc.Report(0XfF); }\n"));
        }

        [Fact]
        public void NestedBlocksAndEmptyStatementsRun()
        {
            Assert.Equal(new object[] { 5, 6 }, Run(@"= main() {
    { integer z = 5; ifc.Report(z); }
    ;
    {}
    integer z = 6;
    ifc.Report(z);
}
"));
        }

        [Fact]
        public void VariablesOfALoopBodyEndWithEachPass()
        {
            // The nested loops add 1, 2 and 3 for cycles 0, 1 and 2, since the inner loop breaks
            // once k exceeds cycle, giving 6.
            Assert.Equal(new object[] { 3, 3, 6 }, Run(@"= main() {
    integer i = 0;
    while (i < 3) {
        integer a = 1;
        if (a == 1) { i++; }
    }
    ifc.Report(i);
    i = 0;
    while (i < 3) {
        integer c = 1;
        i++;
        if (i == 1) { continue; }
    }
    ifc.Report(i);
    integer n = 0;
    for (integer cycle = 0; cycle < 3; cycle++) {
        integer b = cycle;
        for (integer k = 0; k < 10; k++) {
            integer p = k;
            if (p > b) { break; }
            n++;
        }
    }
    ifc.Report(n);
}
"));
        }

        [Fact]
        public void ContinueGoesToTheUpdateOrCondition()
        {
            // In the do loop, continue still tests m < 3, so it stops at 3, not 5; in the for
            // loop, k == 1 skips one of three additions, giving 20.
            Assert.Equal(new object[] { 20, 3 }, Run(@"= main() {
    integer n = 0;
    for (integer k = 0; k < 3; k++) {
        if (k == 1) continue;
        n = n + 10;
    }
    ifc.Report(n);
    integer m = 0;
    do {
        m++;
        if (m < 5) { continue; }
    } while (m < 3);
    ifc.Report(m);
}
"));
        }

        [Fact]
        public void ConstructorsReceiveTheirArguments()
        {
            Assert.Equal(new object[] { 5, 2.5m }, Run(@"= main() {
    datetime d = datetime.new(2020, 1, 2, 3, 4, 5);
    ifc.Report(d.Substract(datetime.new(2020, 1, 2, 3, 4, 0)));
    TestClass t = TestClass.new(2.5);
    ifc.Report(t.Price);
}
"));
        }

        [Fact]
        public void CastsConvertTheValue()
        {
            // 2.75 becomes 2, so the cast drops the fraction rather than rounding.
            Assert.Equal(new object[] { 2, 3m }, Run(@"= main() {
    integer i = (integer) 2.75;
    decimal d = (decimal) 3;
    ifc.Report(i);
    ifc.Report(d);
}
"));
        }

        [Fact]
        public void LogicalNotOfANumberIsTrueOnlyForZero()
        {
            // Only zero values, integer or decimal, make ! true, so just 2 and 4 are reported.
            Assert.Equal(new object[] { 2, 4 }, Run(@"= main() {
    integer five = 5;
    integer zero = 0;
    decimal half = 0.5;
    decimal none = 0.0;
    if (!five) { ifc.Report(1); }
    if (!zero) { ifc.Report(2); }
    if (!half) { ifc.Report(3); }
    if (!none) { ifc.Report(4); }
}
"));
        }

        [Fact]
        public void IncrementLeavesCopiesAlone()
        {
            // j keeps 1 after i++, bump changes only its own a, and i-- then i++ return i to 2.
            Assert.Equal(new object[] { 1, 2, 2 }, Run(@"= bump(integer a) { a++; }
= main() {
    integer i = 1;
    integer j = i;
    i++;
    bump(i);
    ifc.Report(j);
    ifc.Report(i);
    i--;
    i++;
    ifc.Report(i);
}
"));
        }

        [Fact]
        public void ParseErrorFailsTheLoad()
        {
            // The parse error comes out of Run before the domain starts, so nothing is reported.
            ScriptFileParseException e = Assert.Throws<ScriptFileParseException>(() => Run("= main() { integer i = ; ifc.Report(1); }\n"));
            Assert.Contains("line 1", e.Message);
            Assert.Empty(host.Reported);
        }
    }
}
