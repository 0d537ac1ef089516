/*
 * Tests run TopazDatabase against a local TopazServer.Server that serves tab-separated table data
 * from a temporary file and writes updates back into it. The constructor writes the data and
 * starts the server on a loopback address of the test's own. It then builds an IFCContext with the
 * default software configuration and points the database address at that server. Dispose stops the
 * server and deletes the file. The tests cover the user and chip-run queries, the update after a
 * load, and the error reported once the server is gone.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using IFCApplication;
using Xunit;

namespace Tests.Database
{
    // TopazDatabase against the TOPAZ stand-in (stubs/TopazServer) with the configuration's own log-in.
    public class TopazDatabaseTests : IDisposable
    {
        /// <summary>
        /// Each "table" line names a table and its columns as Name:type, and the tab-separated rows
        /// below it follow. NULL marks a missing value, the first line carries the log-in, and
        /// FIDXActivityLog has no rows.
        /// </summary>
        const string Data =
            "login\tTopaz\tTopazConnection\t<topaz-database-password>\n" +
            "table\tUser\tUserID:int\tName:nvarchar\tPassword:nvarchar\tEmailAddress:nvarchar\tAccessLevel:smallint\tStatus:smallint\n" +
            "1\tanna\t1234\tanna@lab\t1\t1\n" +
            "2\tben\t5678\tben@lab\t2\t1\n" +
            "3\tcarl\t0000\tcarl@lab\t1\t2\n" +
            "table\tChipDefinition\tChipDefinitionID:int\tChipDefinitionGroupID:int\tManufacturingPartNumber:smallint\tName:nvarchar\n" +
            "7\t1\t12\tArray 12\n" +
            "8\t2\t34\tArray 34\n" +
            "table\tChipRun\tChipRunID:int\tChipDefinitionGroupID:int\tChipDefinitionID:int\tName:nvarchar\tDescription:nvarchar\tBarcode:nvarchar\tChipRunStatus:nvarchar" +
            "\tStartTime:datetime\tFIDStartTime:datetime\tLoadTime:datetime\tLoadDuration:int\tLoadingUserID:int\n" +
            "1\t1\t-1\tRun A\tbarcoded\t12A0001\tOpen\t2024-05-06 07:00:00.000\tNULL\tNULL\tNULL\tNULL\n" +
            "2\t1\t-1\tRun B\topen\t\tOpen\tNULL\tNULL\tNULL\tNULL\tNULL\n" +
            "3\t2\t-1\tRun C\tother group\t\tOpen\tNULL\tNULL\tNULL\tNULL\tNULL\n" +
            "4\t1\t-1\tRun T\ttemplate\t\tTemplate\tNULL\tNULL\tNULL\tNULL\tNULL\n" +
            "table\tFIDXActivityLog\tChipRunID:int\tName:nvarchar\tSystemID:nvarchar\tScriptName:nvarchar\tStartTime:datetime\tOperator:nvarchar\n";

        /// <summary>
        /// GetTempFileName creates an empty file at once; the constructor overwrites it and Dispose
        /// removes it.
        /// </summary>
        readonly string file = Path.GetTempFileName();
        readonly TopazServer.Server server;
        readonly TopazDatabase db;

        // Each test has a loopback address of its own, so that runs side by side do not share UDP port 1434.
        public TopazDatabaseTests()
        {
            string address = Tests.App.RunningProgram.LoopbackAddress();
            File.WriteAllText(file, Data);
            server = new TopazServer.Server(file, IPAddress.Parse(address));
            IFCContext context = new IFCContext();
            context.SoftwareConfiguration = SoftwareConfiguration.CreateDefaultConfiguration();
            // The address is the only network setting changed from the defaults, so the database
            // reaches the local server.
            context.NetworkConfiguration.TopazDatabaseAddress = address;
            db = new TopazDatabase(context);
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void UsersAreTheEnabledOnesWithAccessLevelOneAsAdministrator()
        {
            // anna and ben come back but carl, with Status 2, does not; AccessLevel 1 gives
            // Administrator and 2 gives Normal.
            List<TopazUser> users = db.GetUsers();
            Assert.Equal(new[] { "anna", "ben" }, users.ConvertAll(u => u.Name));
            Assert.Equal(UserType.Administrator, users[0].Type);
            Assert.Equal(UserType.Normal, users[1].Type);
            Assert.Equal("5678", users[1].Password);
            Assert.Equal(2, users[1].ID);
        }

        [Fact]
        public void ABarcodeGivesItsRunElseTheOpenRunsWithoutBarcodeOfItsDefinition()
        {
            // Run 1 stores -1 as ChipDefinitionID yet comes back with 7 and "Array 12", the
            // definition of its group 1.
            ChipRun run = Assert.Single(db.GetChipRuns("12A0001"));
            Assert.Equal(1, run.ID);
            Assert.Equal("Array 12", run.ChipType);
            Assert.Equal(7, run.ChipDefinitionID);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 0, 0), run.StartTime);
            // Run 3 belongs to the other definition group and run 4 is a template.
            run = Assert.Single(db.GetChipRuns("12A0099"));
            Assert.Equal(2, run.ID);
            // Run 2's NULL StartTime is read as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, run.StartTime);
            // Without a barcode, the barcode-less open runs of both groups, 2 and 3, are returned,
            // while template run 4 still is not.
            Assert.Equal(new[] { 2, 3 }, db.GetAllChipRunsWithoutBarcode().ConvertAll(c => c.ID));
        }

        [Fact]
        public void UpdateAfterLoadWritesTheRunAndStartsItTenSecondsBeforeTheLoad()
        {
            ChipRun run = db.GetChipRuns("12A0099")[0];
            DateTime load = new DateTime(2024, 5, 6, 8, 0, 10);
            // Example: a load at 08:00:10 gives StartTime 08:00:00. The stored row also gets the
            // barcode, ChipDefinitionID 7, LoadTime, duration 35 and loading user 1, and
            // FIDStartTime stays NULL.
            db.UpdateChipRunAfterLoad(run, 1, "12A0099", load, 35);
            Assert.Equal(load.AddSeconds(-10), run.StartTime);
            Assert.Contains("2\t1\t7\tRun B\topen\t12A0099\tOpen\t2024-05-06 08:00:00.000\tNULL\t2024-05-06 08:00:10.000\t35\t1", File.ReadAllLines(file));
            run.ID = 99;
            // An ID with no matching row makes the update throw ArgumentException.
            Assert.Throws<ArgumentException>(() => db.UpdateChipRunAfterLoad(run, 1, "12A0099", load, 35));
        }

        [Fact]
        public void AServerThatWentDownGivesTheSqlErrorInLastError()
        {
            // The first call succeeds, so the later failure comes from the stopped server and not
            // from the setup.
            db.GetUsers();
            server.Dispose();
            Assert.Throws<SqlException>(() => db.GetUsers());
            // After the failure LastError holds a message that begins with "Error Code #".
            Assert.StartsWith("Error Code #", db.LastError);
        }
    }
}
