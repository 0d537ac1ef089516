/*
 * Boots the program in simulation, then checks that it recorded SystemCheckDate in the registry
 * and wrote "Self-test done" to its first log file.
 */
using System.IO;
using Tests.Boot;
using Xunit;

namespace Tests.App
{
    public class BootTests
    {
        [Fact]
        public void RootFormBootsInSimulationFromTheShippedDataToTheClosedHomeScreen()
        {
            using (RunningProgram program = new RunningProgram())
            {
                Assert.NotNull(Instrument.Get(RunningProgram.Key, "SystemCheckDate"));
                Assert.Contains("Self-test done", File.ReadAllText(Directory.GetFiles(Path.Combine(program.Instrument.Disk, "IFC/Log"))[0]));
            }
        }
    }
}
