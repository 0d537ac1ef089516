using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using TopazServer;
using Xunit;

namespace Tests.Database
{
    public class TopazServerTests
    {
        const string Data =
            "login\tTopaz\tTopazConnection\tsecret\n" +
            "table\tUser\tUserID:int\tName:nvarchar\tPassword:nvarchar\tEmailAddress:nvarchar\tAccessLevel:smallint\tStatus:smallint\n" +
            "1\tanna\t1234\tanna@localhost\t1\t1\n" +
            "2\tben\t5678\tNULL\t2\t2\n" +
            "table\tChipRun\tChipRunID:int\tChipDefinitionGroupID:int\tBarcode:nvarchar\tChipRunStatus:nvarchar\tStartTime:datetime\tLoadDuration:int\n" +
            "1\t1\t12A0001\tOpen\tNULL\tNULL\n" +
            "2\t1\t\tOpen\tNULL\tNULL\n" +
            "3\t1\t\tTemplate\tNULL\tNULL\n" +
            "table\tFIDXActivityLog\tChipRunID:int\tName:nvarchar\tStartTime:datetime\tOperator:nvarchar\n";

        // A loopback address of its own, so that test runs side by side do not share UDP port 1434.
        static Server Start(string file, out string connection)
        {
            Random r = new Random();
            string address = string.Format("127.{0}.{1}.{2}", r.Next(1, 255), r.Next(1, 255), r.Next(1, 255));
            connection = "Server=" + address + "\\TOPAZ;Database=Topaz;User ID=TopazConnection;Connection Timeout=2;Pooling=false;Password=";
            return new Server(file, IPAddress.Parse(address));
        }

        static SqlCommand Command(SqlConnection db, string sql, params object[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, db);
            for (int i = 0; i < parameters.Length; i += 2)
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            return command;
        }

        [Fact]
        public void SqlClientFindsTheInstanceAndRunsTheStatementShapesAgainstTheDataFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, Data);
            string connection;
            DateTime start = new DateTime(2024, 5, 6, 7, 8, 9, 120);
            using (Server server = Start(file, out connection))
            using (SqlConnection db = new SqlConnection(connection + "secret"))
            {
                db.Open();
                using (SqlDataReader reader = Command(db, "SELECT * FROM [dbo].[User]").ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("anna", reader.GetString(reader.GetOrdinal("Name")));
                    Assert.Equal((short)1, reader.GetInt16(reader.GetOrdinal("AccessLevel")));
                    Assert.True(reader.Read());
                    Assert.True(reader.IsDBNull(reader.GetOrdinal("EmailAddress")));
                    Assert.False(reader.Read());
                }
                using (SqlDataReader reader = Command(db, "SELECT * FROM dbo.ChipRun where Barcode = @ChipBarcode", "@ChipBarcode", "12a0001").ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(1, reader.GetInt32(reader.GetOrdinal("ChipRunID")));
                    Assert.True(reader.IsDBNull(reader.GetOrdinal("StartTime")));
                }
                Assert.Equal(1, Command(db, "UPDATE dbo.ChipRun SET [StartTime]=@Start, [Barcode]= @ChipBarcode, [LoadDuration]=@Duration WHERE ChipRunID = @ID",
                    "@ID", 2, "@ChipBarcode", "12A0002", "@Duration", 40, "@Start", start).ExecuteNonQuery());
                Assert.Equal(0, Command(db, "UPDATE dbo.ChipRun SET [LoadDuration]=@Duration WHERE ChipRunID = @ID", "@ID", 9, "@Duration", 1).ExecuteNonQuery());
                Assert.Equal(1, Command(db, "INSERT INTO dbo.FIDXActivityLog (ChipRunID,Name,StartTime,Operator) VALUES (@CID, @Message,@Time, @Username)",
                    "@CID", 2, "@Message", "Run started", "@Time", start, "@Username", "anna").ExecuteNonQuery());
                // Run 2 now has a barcode and run 3 is a template, so no open run is left without one.
                using (SqlDataReader reader = Command(db, "SELECT * FROM dbo.ChipRun where Barcode = '' and ChipRunStatus!='Template'").ExecuteReader())
                    Assert.False(reader.Read());
                SqlException error = Assert.Throws<SqlException>(() => Command(db, "UPDATE dbo.ChipRun SET [Barcode]= @ChipBarcode WHERE ChipRunID = @ID", "@ID", 1, "@ChipBarcode", null).ExecuteNonQuery());
                Assert.Equal(8178, error.Number);
            }
            string[] saved = File.ReadAllLines(file);
            Assert.Contains("2\t1\t12A0002\tOpen\t2024-05-06 07:08:09.120\t40", saved);
            Assert.Equal("2\tRun started\t2024-05-06 07:08:09.120\tanna", saved[saved.Length - 1]);
        }

        [Fact]
        public void AWrongPasswordOrAStoppedServerGivesAnSqlException()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, Data);
            string connection;
            Server server = Start(file, out connection);
            using (server)
                Assert.Equal(18456, Assert.Throws<SqlException>(() => new SqlConnection(connection + "wrong").Open()).Number);
            Assert.Throws<SqlException>(() => new SqlConnection(connection + "secret").Open());
        }
    }
}
