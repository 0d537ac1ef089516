/*
 * Reads and updates chip run, user and activity-log records in the Topaz SQL Server database,
 * using SqlDatabase for connection handling. Every public method except LoadChipDefinitions opens
 * the connection with settings from the IFCContext, runs its commands and closes it in a finally
 * block, so no connection stays open between calls. In the query and update methods, a
 * SqlException is recorded in LastError and rethrown, and other exceptions pass through unchanged.
 * Chip definitions are read once into a cached list. That list gives chip runs a type name and,
 * when a run's definition ID is negative, an ID chosen by barcode prefix.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;


namespace IFCApplication
{
    public class TopazDatabase : SqlDatabase
    {
        /// <summary>
        /// Supplies the network and software configuration for every Open call, so it must be
        /// non-null by the time any database method runs.
        /// </summary>
        private IFCContext context = null;

        public TopazDatabase(IFCContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Opens the connection with the configured address, database name, user and password. It
        /// is called at the start of every data method below.
        /// </summary>
        public void Open()
        {
            this.Open(
                this.context.NetworkConfiguration.TopazDatabaseAddress,
                this.context.SoftwareConfiguration.DefaultTopazDatabaseName,
                this.context.SoftwareConfiguration.DefaultTopazDatabaseUser,
                this.context.SoftwareConfiguration.DefaultTopazDatabasePassword);
        }

        /// <summary>
        /// Same as Open() but with a caller-given server address, taking the remaining settings
        /// from the configuration.
        /// </summary>
        public void Open(string dbAddress)
        {
            this.Open(
                dbAddress,
                this.context.SoftwareConfiguration.DefaultTopazDatabaseName,
                this.context.SoftwareConfiguration.DefaultTopazDatabaseUser,
                this.context.SoftwareConfiguration.DefaultTopazDatabasePassword);
        }

        /// <summary>
        /// Reports whether a connection with the configured settings can be opened. Any exception
        /// counts as failure and is swallowed without touching LastError, and the connection is
        /// closed again either way.
        /// </summary>
        public bool Test()
        {
            try
            {
                this.Open();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                this.Close();
            }
        }
        /// <summary>
        /// Same check as Test(), but against dbAddress instead of the configured address.
        /// </summary>
        public bool Test(string dbAddress)
        {
            try
            {
                this.Open(dbAddress);
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                this.Close();
            }
        } 

        /// <summary>
        /// Returns every user whose Status is not 2. An AccessLevel of 1 maps to Administrator and
        /// any other level maps to Normal.
        /// </summary>
        public List<TopazUser> GetUsers()
        {
            // Open sits outside the try, so a connection failure reaches the caller without
            // setting LastError; the same holds in every method below.
            this.Open();

            List<TopazUser> users = new List<TopazUser>();

            try
            {
                SqlCommand command = new SqlCommand("SELECT * FROM [dbo].[User]", this.db);

                SqlDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.GetInt16(reader.GetOrdinal("Status")) != 2) // 2 == Disabled
                    {
                        TopazUser thisProfile = new TopazUser();
                        // GetString throws on a NULL column, so Name, Password and EmailAddress
                        // must be non-null in every enabled row.
                        thisProfile.Name = reader.GetString(reader.GetOrdinal("Name"));
                        thisProfile.Password = reader.GetString(reader.GetOrdinal("Password"));
                        thisProfile.EmailNotification = reader.GetString(reader.GetOrdinal("EmailAddress"));
                        thisProfile.Type = (reader.GetInt16(reader.GetOrdinal("AccessLevel")) == 1 ? UserType.Administrator : UserType.Normal);
                        thisProfile.ID = reader.GetInt32(reader.GetOrdinal("UserID"));
                        users.Add(thisProfile);
                    }
                }

                return users;
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Cache filled by LoadChipDefinitions and shared by every lookup on this instance. It is
        /// never cleared, so definition changes in the database are not seen after the first
        /// successful load.
        /// </summary>
        private List<ChipDefinition> chipDefinitions = new List<ChipDefinition>();

        /// <summary>
        /// Requires the connection to be open already, which is why callers invoke it right after
        /// Open. It reads the table only while the cache is empty, so an empty ChipDefinition table
        /// is queried again on every call.
        /// </summary>
        public void LoadChipDefinitions()
        {
            if (this.chipDefinitions.Count == 0)
            {
                SqlCommand commandChipDefintion = new SqlCommand("SELECT * FROM dbo.ChipDefinition", this.db);
                SqlDataReader readerChipDefinition = commandChipDefintion.ExecuteReader();
                while (readerChipDefinition.Read())
                {
                    ChipDefinition def = new ChipDefinition();
                    // ManufacturingPartNumber is read as a 16-bit integer and stored as decimal
                    // text (42 becomes "42"). Later lookups compare that text with the start of a
                    // barcode.
                    def.BarcodePrefix = readerChipDefinition.GetInt16(readerChipDefinition.GetOrdinal("ManufacturingPartNumber")).ToString();
                    def.Name = readerChipDefinition.GetString(readerChipDefinition.GetOrdinal("Name"));
                    def.ID = readerChipDefinition.GetInt32(readerChipDefinition.GetOrdinal("ChipDefinitionID"));
                    def.GroupID = readerChipDefinition.GetInt32(readerChipDefinition.GetOrdinal("ChipDefinitionGroupID"));
                    this.chipDefinitions.Add(def);
                }
                readerChipDefinition.Close();
            }
        }

        /// <summary>
        /// Returns the run whose Barcode equals the given value, or null when there is none. If
        /// several rows match, only the first is read.
        /// </summary>
        public ChipRun GetChipRun(string barcode)
        {
            this.Open();

            ChipRun chipRun = null;
          
            try
            {

                 // First, check if the barcode is already in the database.
                LoadChipDefinitions();

                SqlCommand commandBarcode = new SqlCommand("SELECT * FROM dbo.ChipRun where Barcode = @ChipBarcode", this.db);
                // The barcode is passed as a parameter rather than spliced into the SQL text.
                commandBarcode.Parameters.Add("@ChipBarcode", barcode);
                SqlDataReader readerBarcode = commandBarcode.ExecuteReader();
                if (readerBarcode.Read())
                {
                    chipRun = new ChipRun();
                    chipRun.Barcode = barcode;
                    chipRun.ID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipRunID"));
                    chipRun.GroupID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipDefinitionGroupID"));
                    chipRun.ChipDefinitionID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipDefinitionID"));
                    chipRun.Name = readerBarcode.GetString(readerBarcode.GetOrdinal("Name"));
                    chipRun.Description = readerBarcode.GetString(readerBarcode.GetOrdinal("Description"));
                    // A NULL StartTime or FIDStartTime becomes DateTime.MinValue, the marker the
                    // update methods later replace.
                    if (!readerBarcode.IsDBNull(readerBarcode.GetOrdinal("StartTime")))
                        chipRun.StartTime = readerBarcode.GetDateTime(readerBarcode.GetOrdinal("StartTime"));
                    else
                        chipRun.StartTime = DateTime.MinValue;
                    if (!readerBarcode.IsDBNull(readerBarcode.GetOrdinal("FIDStartTime")))
                        chipRun.FIDStartTime = readerBarcode.GetDateTime(readerBarcode.GetOrdinal("FIDStartTime"));
                    else
                        chipRun.FIDStartTime = DateTime.MinValue;

                    // Takes the first cached definition in the run's group whose prefix starts the
                    // barcode. With barcode "123456", a same-group definition with prefix "12"
                    // matches and one with "13" does not. ChipType stays null when nothing
                    // matches.
                    ChipDefinition def = this.chipDefinitions.Find(delegate(ChipDefinition d) { return (d.GroupID == chipRun.GroupID && barcode.StartsWith(d.BarcodePrefix)); });
                    if (def != null)
                    {
                        chipRun.ChipType = def.Name;
                        // Only a negative stored ID is replaced; 0 or any positive ID is kept as
                        // read.
                        if (chipRun.ChipDefinitionID < 0)
                            chipRun.ChipDefinitionID = def.ID;
                    }                    
                } 
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }

            // Reached after the finally block, so the connection is already closed when the run is
            // returned.
            return chipRun;
        }

        /// <summary>
        /// Lists every run with an empty barcode whose ChipRunStatus is not 'Template'. Runs whose
        /// group has no cached definition are dropped.
        /// </summary>
        public List<ChipRun> GetAllChipRunsWithoutBarcode()
        {
            this.Open();

            List<ChipRun> chipRuns = new List<ChipRun>();
            
            try
            {
                this.LoadChipDefinitions();
                // Now check if there are any chip runs that have no barcode.
                SqlCommand commandNoBarcode = new SqlCommand("SELECT * FROM dbo.ChipRun where Barcode = '' and ChipRunStatus!='Template'", this.db);
                SqlDataReader readerNoBarcode = commandNoBarcode.ExecuteReader();
                while (readerNoBarcode.Read())
                {
                    // Add the chip runs to a list.
                    ChipRun chipRun = new ChipRun();
                    chipRun.ID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipRunID"));
                    chipRun.GroupID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipDefinitionGroupID"));
                    chipRun.ChipDefinitionID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipDefinitionID"));
                    // Matches on group alone, taking the first cached definition in list order.
                    ChipDefinition def = this.chipDefinitions.Find(delegate(ChipDefinition d) { return (d.GroupID == chipRun.GroupID); });
                    if (def != null)
                    {
                        // Name, Description and both times are read only for runs that are kept.
                        chipRun.Name = readerNoBarcode.GetString(readerNoBarcode.GetOrdinal("Name"));
                        chipRun.Description = readerNoBarcode.GetString(readerNoBarcode.GetOrdinal("Description"));
                        if (!readerNoBarcode.IsDBNull(readerNoBarcode.GetOrdinal("StartTime")))
                            chipRun.StartTime = readerNoBarcode.GetDateTime(readerNoBarcode.GetOrdinal("StartTime"));
                        else
                            chipRun.StartTime = DateTime.MinValue;
                        if (!readerNoBarcode.IsDBNull(readerNoBarcode.GetOrdinal("FIDStartTime")))
                            chipRun.FIDStartTime = readerNoBarcode.GetDateTime(readerNoBarcode.GetOrdinal("FIDStartTime"));
                        else
                            chipRun.FIDStartTime = DateTime.MinValue;
                        // GroupID is overwritten with the matched definition's ID here, unlike in
                        // GetChipRun, so callers see a definition ID in that field.
                        chipRun.GroupID = def.ID;
                        chipRun.ChipType = def.Name;
                        if (chipRun.ChipDefinitionID < 0)
                            chipRun.ChipDefinitionID = def.ID;
                        chipRuns.Add(chipRun);
                    }
                }
                readerNoBarcode.Close();

                return chipRuns;
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Looks up runs for a scanned barcode in two steps. A run already carrying that barcode
        /// wins. Otherwise it falls back to runs that have no barcode and are not templates,
        /// keeping those whose group has a definition whose prefix starts the scanned barcode.
        /// </summary>
        public List<ChipRun> GetChipRuns(string barcode)
        {
            this.Open();

            List<ChipRun> chipRuns = new List<ChipRun>();

            try
            {

                // First, check if the barcode is already in the database.
                this.LoadChipDefinitions();

                SqlCommand commandBarcode = new SqlCommand("SELECT * FROM dbo.ChipRun where Barcode = @ChipBarcode", this.db);
                commandBarcode.Parameters.Add("@ChipBarcode", barcode);
                SqlDataReader readerBarcode = commandBarcode.ExecuteReader();
                // Only the first exact match is used, so this step yields at most one run.
                if (readerBarcode.Read())
                {
                    ChipRun chipRun = new ChipRun();
                    chipRun.ID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipRunID"));
                    chipRun.GroupID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipDefinitionGroupID"));
                    chipRun.ChipDefinitionID = readerBarcode.GetInt32(readerBarcode.GetOrdinal("ChipDefinitionID"));
                    if (!readerBarcode.IsDBNull(readerBarcode.GetOrdinal("StartTime")))
                        chipRun.StartTime = readerBarcode.GetDateTime(readerBarcode.GetOrdinal("StartTime"));
                    else
                        chipRun.StartTime = DateTime.MinValue;
                    chipRun.Barcode = barcode;
                    chipRun.Name = readerBarcode.GetString(readerBarcode.GetOrdinal("Name"));
                    if (!readerBarcode.IsDBNull(readerBarcode.GetOrdinal("FIDStartTime")))
                        chipRun.FIDStartTime = readerBarcode.GetDateTime(readerBarcode.GetOrdinal("FIDStartTime"));
                    else
                        chipRun.FIDStartTime = DateTime.MinValue;
                    chipRun.Description = readerBarcode.GetString(readerBarcode.GetOrdinal("Description"));

                    ChipDefinition def = this.chipDefinitions.Find(delegate(ChipDefinition d) { return (d.GroupID == chipRun.GroupID && barcode.StartsWith(d.BarcodePrefix)); });
                    if (def != null)
                    {
                        chipRun.ChipType = def.Name;
                        if (chipRun.ChipDefinitionID < 0)
                            chipRun.ChipDefinitionID = def.ID;
                    }
                    chipRuns.Add(chipRun);
                }
                readerBarcode.Close();

                    // Returning here skips the fallback query; the finally block still closes the
                    // connection.
                    if (chipRuns.Count > 0)
                        return chipRuns;


                // Now check if there are any chip runs that have no barcode.
                SqlCommand commandNoBarcode = new SqlCommand("SELECT * FROM dbo.ChipRun where Barcode = '' and ChipRunStatus!='Template'", this.db);
                SqlDataReader readerNoBarcode = commandNoBarcode.ExecuteReader();
                while (readerNoBarcode.Read())
                {
                    // Add the chip runs to a list.
                    ChipRun chipRun = new ChipRun();
                    chipRun.ID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipRunID"));
                    chipRun.GroupID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipDefinitionGroupID"));
                    chipRun.ChipDefinitionID = readerNoBarcode.GetInt32(readerNoBarcode.GetOrdinal("ChipDefinitionID"));
                    if (!readerNoBarcode.IsDBNull(readerNoBarcode.GetOrdinal("StartTime")))
                        chipRun.StartTime = readerNoBarcode.GetDateTime(readerNoBarcode.GetOrdinal("StartTime"));
                    else
                        chipRun.StartTime = DateTime.MinValue;
                    if (!readerNoBarcode.IsDBNull(readerNoBarcode.GetOrdinal("FIDStartTime")))
                        chipRun.FIDStartTime = readerNoBarcode.GetDateTime(readerNoBarcode.GetOrdinal("FIDStartTime"));
                    else
                        chipRun.FIDStartTime = DateTime.MinValue;
                    // Unlike in GetAllChipRunsWithoutBarcode, the prefix test uses the scanned
                    // barcode, since these rows have an empty one. For barcode "123456", only
                    // groups with a definition whose prefix is, say, "12" or "123" keep their
                    // runs.
                    ChipDefinition def = this.chipDefinitions.Find(delegate(ChipDefinition d) { return (d.GroupID == chipRun.GroupID && barcode.StartsWith(d.BarcodePrefix)); });
                    if (def != null)
                    {
                        chipRun.Name = readerNoBarcode.GetString(readerNoBarcode.GetOrdinal("Name"));
                        chipRun.Description = readerNoBarcode.GetString(readerNoBarcode.GetOrdinal("Description"));
                        // As in GetAllChipRunsWithoutBarcode, GroupID is replaced by the
                        // definition's ID.
                        chipRun.GroupID = def.ID;
                        chipRun.ChipType = def.Name;
                        if (chipRun.ChipDefinitionID < 0)
                            chipRun.ChipDefinitionID = def.ID;
                        chipRuns.Add(chipRun);
                    }
                }
                readerNoBarcode.Close();

                return chipRuns;
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Writes the load results for an existing run and updates the passed chipRun in place. The
        /// object is changed before the UPDATE runs, so if the write fails the caller's copy still
        /// carries the new Barcode, ChipDefinitionID and StartTime.
        /// </summary>
        public void UpdateChipRunAfterLoad(ChipRun chipRun, int userID, string barcode, DateTime loadStart, int loadDuration)
        {
            this.Open();

            try
            {
                // First, check if the barcode is already in the database.
                LoadChipDefinitions();

                // A barcode already on the run takes priority; the argument only fills an empty
                // one.
                if (!string.IsNullOrEmpty(barcode) && string.IsNullOrEmpty(chipRun.Barcode))
                    chipRun.Barcode = barcode;

                SqlCommand commandChipRun = new SqlCommand("UPDATE dbo.ChipRun SET [StartTime]=@Start, [Barcode]= @ChipBarcode, [ChipDefinitionID]=@ChipDefinition, [LoadDuration]=@Duration, [LoadTime]=@LoadStart, [LoadingUserID]=@UserID WHERE ChipRunID = @ID", this.db);
                commandChipRun.Parameters.Add("@ID", chipRun.ID);
                commandChipRun.Parameters.Add("@UserID", userID);
                commandChipRun.Parameters.Add("@ChipBarcode", chipRun.Barcode);
                // The loop has no break, so the last cached definition whose prefix starts the
                // barcode wins, whatever its group. If none matches, the negative ID is written as
                // is.
                if (chipRun.ChipDefinitionID < 0 && !string.IsNullOrEmpty(chipRun.Barcode))
                {
                    foreach(ChipDefinition def in this.chipDefinitions)
                    {
                        if (chipRun.Barcode.StartsWith(def.BarcodePrefix))
                        {
                            chipRun.ChipDefinitionID = def.ID;
                        }
                    }                
                }
                commandChipRun.Parameters.Add("@ChipDefinition", chipRun.ChipDefinitionID);
                commandChipRun.Parameters.Add("@Duration", loadDuration);
                commandChipRun.Parameters.Add("@LoadStart", loadStart);
                // An unset start is derived from the load start: a load starting at 10:00:30 gives
                // StartTime 10:00:20.
                if (chipRun.StartTime == DateTime.MinValue)
                {
                    DateTime defaultStart = loadStart.AddSeconds(-10);
                    commandChipRun.Parameters.Add("@Start", defaultStart);
                    chipRun.StartTime = defaultStart;
                }
                else
                {
                    commandChipRun.Parameters.Add("@Start", chipRun.StartTime);
                }
                // Any row count other than one, including zero for an unknown ID, becomes an
                // ArgumentException, which the bare catch rethrows.
                if (commandChipRun.ExecuteNonQuery() != 1)
                    throw new ArgumentException("No chip run matched the given ID");
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Records the start of an FID step. Besides the shared barcode and definition handling, it
        /// stores fidStart in both the row and chipRun.FIDStartTime and fills an unset StartTime
        /// with fidStart minus ten seconds.
        /// </summary>
        public void UpdateChipRunFIDStart(ChipRun chipRun, int userID, string systemID, string barcode, DateTime fidStart)
        {
            this.Open();

            try
            {
                // First, check if the barcode is already in the database.
                LoadChipDefinitions();

                if (!string.IsNullOrEmpty(barcode) && string.IsNullOrEmpty(chipRun.Barcode))
                    chipRun.Barcode = barcode;

                SqlCommand commandChipRun = new SqlCommand("UPDATE dbo.ChipRun SET [StartTime]=@Start, [Barcode]= @ChipBarcode, [ChipDefinitionID]=@ChipDefinition, [FIDStartTime]=@FIDStart, [FIDUserID]=@UserID, [FIDSystemID]=@SystemID, [FIDBayID]=@BayID WHERE ChipRunID = @ID", this.db);
                commandChipRun.Parameters.Add("@ID", chipRun.ID);
                commandChipRun.Parameters.Add("@UserID", userID);
                commandChipRun.Parameters.Add("@SystemID", systemID);
                // The bay is always written as "0", here and in the other FID update methods.
                commandChipRun.Parameters.Add("@BayID", "0");

                commandChipRun.Parameters.Add("@ChipBarcode", chipRun.Barcode);
                if (chipRun.ChipDefinitionID < 0 && !string.IsNullOrEmpty(chipRun.Barcode))
                {
                    foreach (ChipDefinition def in this.chipDefinitions)
                    {
                        if (chipRun.Barcode.StartsWith(def.BarcodePrefix))
                        {
                            chipRun.ChipDefinitionID = def.ID;
                        }
                    }
                }
                commandChipRun.Parameters.Add("@ChipDefinition", chipRun.ChipDefinitionID);
                commandChipRun.Parameters.Add("@FIDStart", fidStart);
                // Set before the UPDATE runs, so the in-memory run shows the FID start even if the
                // write fails.
                chipRun.FIDStartTime = fidStart;
                if (chipRun.StartTime == DateTime.MinValue)
                {
                    DateTime defaultStart = fidStart.AddSeconds(-10);
                    commandChipRun.Parameters.Add("@Start", defaultStart);
                    chipRun.StartTime = defaultStart;
                }
                else
                {
                    commandChipRun.Parameters.Add("@Start", chipRun.StartTime);
                }
                if (commandChipRun.ExecuteNonQuery() != 1)
                    throw new ArgumentException("No chip run matched the given ID");
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Records the end of an FID step. It writes the duration together with user, system and
        /// bay, and leaves StartTime and FIDStartTime untouched in both the row and the object.
        /// </summary>
        public void UpdateChipRunFIDEnd(ChipRun chipRun, int userID, string systemID, string barcode, int fidDuration)
        {
            this.Open();

            try
            {
                // First, check if the barcode is already in the database.
                LoadChipDefinitions();

                if (!string.IsNullOrEmpty(barcode) && string.IsNullOrEmpty(chipRun.Barcode))
                    chipRun.Barcode = barcode;

                SqlCommand commandChipRun = new SqlCommand("UPDATE dbo.ChipRun SET [Barcode]= @ChipBarcode, [ChipDefinitionID]=@ChipDefinition, [FIDUserID]=@UserID, [FIDSystemID]=@SystemID, [FIDDuration]=@Duration, [FIDBayID]=@BayID WHERE ChipRunID = @ID", this.db);
                commandChipRun.Parameters.Add("@ID", chipRun.ID);
                commandChipRun.Parameters.Add("@UserID", userID);
                commandChipRun.Parameters.Add("@SystemID", systemID);
                commandChipRun.Parameters.Add("@BayID", "0");

                commandChipRun.Parameters.Add("@ChipBarcode", chipRun.Barcode);
                // Same last-match prefix lookup as in UpdateChipRunAfterLoad.
                if (chipRun.ChipDefinitionID < 0 && !string.IsNullOrEmpty(chipRun.Barcode))
                {
                    foreach (ChipDefinition def in this.chipDefinitions)
                    {
                        if (chipRun.Barcode.StartsWith(def.BarcodePrefix))
                        {
                            chipRun.ChipDefinitionID = def.ID;
                        }
                    }
                }
                commandChipRun.Parameters.Add("@ChipDefinition", chipRun.ChipDefinitionID);

                commandChipRun.Parameters.Add("@Duration", fidDuration);
                

                if (commandChipRun.ExecuteNonQuery() != 1)
                    throw new ArgumentException("No chip run matched the given ID");
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }

        /// <summary>
        /// Writes a whole FID step at once, combining the columns set by UpdateChipRunFIDStart and
        /// UpdateChipRunFIDEnd. Unlike UpdateChipRunFIDStart, it does not copy fidStart into
        /// chipRun.FIDStartTime.
        /// </summary>
        public void UpdateChipRunAfterFID(ChipRun chipRun, int userID, string systemID, string barcode, DateTime fidStart, int fidDuration)
        {
            this.Open();

            try
            {
                // First, check if the barcode is already in the database.
                LoadChipDefinitions();

                if (!string.IsNullOrEmpty(barcode) && string.IsNullOrEmpty(chipRun.Barcode))
                    chipRun.Barcode = barcode;

                SqlCommand commandChipRun = new SqlCommand("UPDATE dbo.ChipRun SET [StartTime]=@Start, [Barcode]= @ChipBarcode, [ChipDefinitionID]=@ChipDefinition, [FIDDuration]=@Duration, [FIDStartTime]=@FIDStart, [FIDUserID]=@UserID, [FIDSystemID]=@SystemID, [FIDBayID]=@BayID WHERE ChipRunID = @ID", this.db);
                commandChipRun.Parameters.Add("@ID", chipRun.ID);
                commandChipRun.Parameters.Add("@UserID", userID);
                commandChipRun.Parameters.Add("@SystemID", systemID);
                commandChipRun.Parameters.Add("@BayID", "0");

                commandChipRun.Parameters.Add("@ChipBarcode", chipRun.Barcode);
                if (chipRun.ChipDefinitionID < 0 && !string.IsNullOrEmpty(chipRun.Barcode))
                {
                    foreach (ChipDefinition def in this.chipDefinitions)
                    {
                        if (chipRun.Barcode.StartsWith(def.BarcodePrefix))
                        {
                            chipRun.ChipDefinitionID = def.ID;
                        }
                    }
                }
                commandChipRun.Parameters.Add("@ChipDefinition", chipRun.ChipDefinitionID);

                commandChipRun.Parameters.Add("@Duration", fidDuration);
                commandChipRun.Parameters.Add("@FIDStart", fidStart);
                // Defaults an unset StartTime to ten seconds before fidStart, as the other
                // start-writing methods do.
                if (chipRun.StartTime == DateTime.MinValue)
                {
                    DateTime defaultStart = fidStart.AddSeconds(-10);
                    commandChipRun.Parameters.Add("@Start", defaultStart);
                    chipRun.StartTime = defaultStart;
                }
                else
                {
                    commandChipRun.Parameters.Add("@Start", chipRun.StartTime);
                }
                if (commandChipRun.ExecuteNonQuery() != 1)
                    throw new ArgumentException("No chip run matched the given ID");
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }
        /// <summary>
        /// Inserts one activity-log row with the run ID, system, script name, activity text, time
        /// and user name. User, script and chipRun must be non-null because their members are read
        /// directly. This method does not use the chip definition cache.
        /// </summary>
        public void LogActivity(User user, Script script, string systemID, ChipRun chipRun, string activity, DateTime time)
        {
            this.Open();

            try
            {
                SqlCommand commandChipRun = new SqlCommand("INSERT INTO dbo.FIDXActivityLog (ChipRunID,Name,SystemID,ScriptName,StartTime,Operator) VALUES (@CID, @Message, @SID,@SName,@Time, @Username)", this.db);
                commandChipRun.Parameters.Add("@CID", chipRun.ID);
                commandChipRun.Parameters.Add("@Username", user.Name);
                commandChipRun.Parameters.Add("@Message", activity);
                commandChipRun.Parameters.Add("@SID", systemID);
                commandChipRun.Parameters.Add("@Time", time);
                commandChipRun.Parameters.Add("@SName", script.Name);

                // A row count other than one is reported with the same message as the update
                // methods, even though this is an insert.
                if (commandChipRun.ExecuteNonQuery() != 1)
                    throw new ArgumentException("No chip run matched the given ID");
            }
            catch (SqlException sqlEx)
            {
                this.HandleError(sqlEx);
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Close();
            }
        }
    }    
}
