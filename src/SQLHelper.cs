/*
 * Stores app data in one SQLite file, favouriteTrips.db in the app-data folder, through
 * sqlite-net: saved favourite trips, a history of driver locations, and offline trip-status
 * events, plus the transfer classes for those events. CreateDatabase, guided by
 * CheckTableExistorNot, must run for a table before inserts or queries on it can succeed. Each
 * data method opens its own connection and disposes it before returning, so no connection is
 * shared between calls. Location and offline rows carry an integer Status or flag that the select,
 * update and delete overloads filter on or overwrite, and most database failures come back as
 * false or null instead of an exception.
 */
using Android.App;
using Android.Content.PM;
using System;
using SQLite;
using MeltaVo;
using MeltaVo.Models;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MeltaVo
{
    public class SQLHelper
    {
        /// <summary>
        /// Every method combines this folder with favouriteTrips.db, so all three tables live in
        /// one file; the folder is the only state the class keeps.
        /// </summary>
        string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

        public SQLHelper()
        { 
        }

        /// <summary>
        /// Creates the table for one of three keys, mapping favouriteTable to FavouriteTripDBModel,
        /// LocationHistoryTable to DriverLocationTrackHistory and TrackDriverStatusTable to
        /// OffLineDataSyncDB. Returns true when the existence check found nothing, and false when
        /// the table already exists or a SQLiteException occurs, so false does not by itself mean
        /// failure.
        /// </summary>
        public bool CreateDatabase(string TableName)
        {

            try
            {

                //  If table not exist,create the table
                if (CheckTableExistorNot(TableName) == false)
                {
                    

                    if (TableName == "favouriteTable")
                    {
                        // CheckTableExistorNot searches sqlite_master for the model class name, so
                        // the two agree only while each model keeps sqlite-net's default table
                        // name.
                        using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                        {
                            conn.CreateTable<FavouriteTripDBModel>();
                        }

                    }

                    //Track Driver Location Created in Local Data Base
                    else if (TableName == "LocationHistoryTable")
                    {
                        using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                        {
                            conn.CreateTable<DriverLocationTrackHistory>();
                        }
                    }
                    else if (TableName == "TrackDriverStatusTable")
                    {
                        using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                        {
                            conn.CreateTable<OffLineDataSyncDB>();
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (SQLiteException ex)
            {
                // Only SQLiteException is caught here; any other exception reaches the caller.
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Counts sqlite_master rows of type table with the name matching one of the same three
        /// keys. An unknown key runs no query. Any exception is logged and yields false, which
        /// makes CreateDatabase try to create the table.
        /// </summary>
        public bool CheckTableExistorNot(string TableName)
        {

            bool isTableExist = false;

            try
            {
                // The mapping only gives Query a row type; the rows themselves are ignored and
                // only their count matters.
                var mapping = new TableMapping(typeof(SqlDbType));
                object[] args = null;
                int count = 0;
                args = new object[] { };
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    if (TableName == "favouriteTable")
                    {
                        var tableCount = conn.Query(mapping, "SELECT * FROM sqlite_master WHERE type = 'table' AND name = 'FavouriteTripDBModel'", args);

                        count = tableCount.Count;
                    }
                    else if(TableName == "LocationHistoryTable")
                    {
                        var tableCount = conn.Query(mapping, "SELECT * FROM sqlite_master WHERE type = 'table' AND name = 'DriverLocationTrackHistory'", args);

                        count = tableCount.Count;
                    }
                    else if (TableName == "TrackDriverStatusTable")
                    {
                        var tableCount = conn.Query(mapping, "SELECT * FROM sqlite_master WHERE type = 'table' AND name = 'OffLineDataSyncDB'", args);

                        count = tableCount.Count;
                    }
                }

                // Table names in sqlite_master are unique, so the count is 0 or 1; 0 leaves the
                // result false and 1 sets it true.
                if (count == 0)
                {
                    // if == 0 table does not exist and new add table
                    isTableExist = false;
                }

                else if (count == 1)
                {
                    // table exist and now update the existing table
                    isTableExist = true;
                }

                return isTableExist;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace.ToString());
                return isTableExist;
            }
        }


        /// <summary>
        /// Inserts the into table.
        /// </summary>
        /// <returns><c>true</c>, if into table was inserted, <c>false</c> otherwise.</returns>
        /// <param name="driverTrip">Driver trip.</param>
        public bool InsertIntoTable(DriverTrip driverTrip)
        {
            try
            {
                // Flattens the trip into one row using only the first pickup and the first
                // drop-off. A null or empty PickUP or DropOff list throws here, and because only
                // SQLiteException is caught, that exception reaches the caller.
                FavouriteTripDBModel f=new FavouriteTripDBModel()
                {
                    TripLegId = driverTrip.TripLegId,
                    ReservationId = driverTrip.ReservationId,
                    FullReservationId = driverTrip.FullReservationId,
                    RiderNumber = driverTrip.RiderNumber,
                    DispatchNumber = driverTrip.DispatchNumber,
                    Rider = driverTrip.Rider,
                    Vehicle = driverTrip.Vehicle,
                    WillCall = driverTrip.WillCall,
                    LOS = driverTrip.LOS,
                    PickUpAddress= driverTrip.PickUP[0].Address,
                    PickUpState= driverTrip.PickUP[0].State,
                    PickUpZipCode= driverTrip.PickUP[0].ZipCode,
                    PickUpTime= driverTrip.PickUP[0].Time,
                    PickUpCity = driverTrip.PickUP[0].City,
                    PickUpType= driverTrip.PickUP[0].Type,
                    PickUpPhoneNumber= driverTrip.PickUP[0].PickUpPhoneNumber,
                    PickUplongitude= driverTrip.PickUP[0].longitude,
                    PickUplatitude= driverTrip.PickUP[0].latitude,
                    DropOffAddress= driverTrip.DropOff[0].Address,
                    DropOffState= driverTrip.DropOff[0].State,
                    DropOffZipCode= driverTrip.DropOff[0].ZipCode,
                    DropOffTime= driverTrip.DropOff[0].Time,

                    DropOffCity = driverTrip.DropOff[0].City,
                    DropOffType= driverTrip.DropOff[0].Type,
                    DropOffPhoneNumber= driverTrip.DropOff[0].DropOffPhoneNumber,
                    DropOfflongitude= driverTrip.DropOff[0].longitude,
                    DropOfflatitude= driverTrip.DropOff[0].latitude,
                    Username = driverTrip.Username

                };
                // The favouriteTable table must already exist; otherwise Insert raises a
                // SQLiteException and the method returns false.
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    conn.Insert(f);
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Insert Driver Data to Local DataBase
        /// </summary>
        /// <param name="driverLocationDetailsSignalRLocalDB"></param>
        /// <returns></returns>
        public bool InsertIntoTable(DriverLocationDetailsSignalR driverLocationDetailsSignalRLocalDB)
        {
            try
            {
               
                // Only the newest reading, the last list entry, is stored: with three entries the
                // index is 2. An empty list gives index -1, the indexer throws, and the bare catch
                // returns false.
                int LocationDetailsCount = driverLocationDetailsSignalRLocalDB.driverLocationsDetails.Count-1;


                // Each new row starts at Status 1, the value that the status-based select, update
                // and delete methods below filter on or overwrite.
                DriverLocationTrackHistory f = new DriverLocationTrackHistory()
                {
                    DriverId = driverLocationDetailsSignalRLocalDB.DriverId,
                    username = driverLocationDetailsSignalRLocalDB.username,
                    MemberUsername = driverLocationDetailsSignalRLocalDB.MemberUsername,
                    Token = driverLocationDetailsSignalRLocalDB.Token,
                    TriplegId = driverLocationDetailsSignalRLocalDB.TriplegId,
                    Lat = driverLocationDetailsSignalRLocalDB.driverLocationsDetails[LocationDetailsCount].Lat,
                    Long = driverLocationDetailsSignalRLocalDB.driverLocationsDetails[LocationDetailsCount].Long,
                    CurrentTime = driverLocationDetailsSignalRLocalDB.driverLocationsDetails[LocationDetailsCount].CurrentTime,
                    Status=1

                };

                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    conn.Insert(f);
                  
                }
                // Any exception, not just SQLiteException, ends in false here.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get Driver Data from Local Databse
        /// </summary>
        /// <returns></returns>
        public List<DriverLocationTrackHistory> SelectTableLocationHistory()
        {
            // Returns every stored location row, or null on a SQLiteException, so callers tell
            // failure apart from an empty table by null versus an empty list.
            try
            {

                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    
                    return conn.Table<DriverLocationTrackHistory>().ToList();
                }

            }
            catch (SQLiteException ex)
            {
                
                return null;
            }
        }


        /// <summary>
        /// Removes the driver location history rows with the given status.
        /// </summary>
        /// <returns></returns>
        public bool RemoveItemLocationHistory(int status)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // The DELETE runs through Query, and its result list is discarded, so true
                    // comes back whether zero or many rows matched. The ? placeholder binds status
                    // as a parameter rather than splicing it into the SQL text.
                    var list = conn.Query<DriverLocationTrackHistory>("DELETE FROM DriverLocationTrackHistory Where Status=?", status);

                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Get Driver Location History Based on Status
        /// </summary>
        /// <returns></returns>
        public List<DriverLocationTrackHistory> SelectTableLocationHistory(int status)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    var list = conn.Query<DriverLocationTrackHistory>("SELECT * FROM DriverLocationTrackHistory Where Status=?", status);
                    return list;
                }

            }
            catch (SQLiteException ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Sets the status of all driver location history rows.
        /// </summary>
        /// <returns></returns>
        public bool UpdateTableLocationHistory(int status)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // There is no WHERE clause, so every row takes the new status. Example: called
                    // with 2, a later SelectTableLocationHistory(1) returns nothing until new rows
                    // are inserted.
                    var list = conn.Query<DriverLocationTrackHistory>("UPDATE DriverLocationTrackHistory set Status=?", status);

                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns>The all items.</returns>
        public List<FavouriteTripDBModel> SelectTable()
        {
            try
            {

                // Returns favourites for all users, unlike the overload that filters by Username.
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    return conn.Table<FavouriteTripDBModel>().ToList();
                }
                
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }

        public List<FavouriteTripDBModel> SelectTable(string username)
        {
            try
            {
                
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // PickUpTime is filled from a string, so rows sort as text; for example, 10:00
                    // comes before 9:00.
                    var list = conn.Query<FavouriteTripDBModel>("SELECT * FROM FavouriteTripDBModel Where Username=? ORDER BY PickUpTime", username);
                    return list;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return null;
            }
        }




        public bool UpdateTable(DriverTrip driverTrip)
        {
            try
            {
                
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }



        /// <summary>
        /// Deletes the FavouriteTripDBModel rows matching the DriverTrip's TripLegId and Username.
        /// </summary>
        public bool RemoveTable(DriverTrip driverTrip)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // Runs the same delete as RemoveItem(int, string), and returns true even when
                    // no row matched.
                    conn.Query<FavouriteTripDBModel>("DELETE FROM FavouriteTripDBModel Where TripLegId=? AND Username=?", driverTrip.TripLegId, driverTrip.Username);
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Deletes only this user's favourite for the leg; other users who saved the same leg keep
        /// theirs.
        /// </summary>
        public bool RemoveItem(int tripLegId, string username)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
               
                    conn.Query<FavouriteTripDBModel>("DELETE FROM FavouriteTripDBModel Where TripLegId=? AND Username=?", tripLegId, username);
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Deletes the leg's favourite for every user, since no Username condition is applied.
        /// </summary>
        public bool RemoveItem(int tripLegId)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    conn.Query<FavouriteTripDBModel>("DELETE FROM FavouriteTripDBModel Where TripLegId=?", tripLegId);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }

        public bool SelectTable(int Id)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    conn.Query<DriverTrip>("SELECT * FROM Person Where Id=?", Id);
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLiteEx", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Insert offline trip status data to Local DataBase
        /// </summary>
        /// <param name="offLineDataSyncDB"></param>
        /// <returns></returns>
        public bool InsertIntoTable(OffLineDataSyncDB offLineDataSyncDB)
        {
            try
            {
                // The object is inserted as given, with no fields set here. OffLineDataSyncDB
                // declares no primary key, so inserting the same values twice stores two rows. Any
                // exception returns false.
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    conn.Insert(offLineDataSyncDB);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get offline trip status data from Local Databse
        /// </summary>
        /// <returns></returns>
        public List<OffLineDataSyncDB> SelectTableOffLineDataSyncDB()
        {
            try
            {

                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    return conn.Table<OffLineDataSyncDB>().ToList();
                }

            }
            catch (SQLiteException ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Removes the offline trip status rows with the given flag.
        /// </summary>
        /// <returns></returns>
        public bool RemoveItemOffLineDataSyncDB(int flag)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // The SQL names the column flag while the property is Flag; SQLite matches
                    // identifiers without regard to case, so both refer to the same column.
                    var list = conn.Query<OffLineDataSyncDB>("DELETE FROM OffLineDataSyncDB Where flag=?", flag);
                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Get offline trip status data Based on flag
        /// </summary>
        /// <returns></returns>
        public List<OffLineDataSyncDB> SelectTableOffLineDataSyncDB(int flag)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // Matches rows by exact flag value; note that the two-argument update changes
                    // only rows whose flag is 1.
                    var list = conn.Query<OffLineDataSyncDB>("SELECT * FROM OffLineDataSyncDB Where flag=?", flag);
                    return list;
                }

            }
            catch (SQLiteException ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Sets the flag of all offline trip status rows.
        /// </summary>
        /// <returns></returns>
        public bool UpdateTableOffLineDataSyncDB(int flag)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // Every row takes the given flag, with no filter on trip or on the current
                    // flag.
                    var list = conn.Query<OffLineDataSyncDB>("UPDATE OffLineDataSyncDB set flag=?",flag);

                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the flag of one trip's pending offline trip status rows.
        /// </summary>
        /// <returns></returns>
        public bool UpdateTableOffLineDataSyncDB(int flag, int tripLegId)
        {
            try
            {
                using (var conn = new SQLiteConnection(System.IO.Path.Combine(folder, "favouriteTrips.db")))
                {
                    // Only rows of this leg that currently have flag 1 change. Example: flag 2 and
                    // leg 57 turn leg 57's flag-1 rows into 2, while its rows already at 2 and all
                    // rows of other legs stay as they are.
                    var list = conn.Query<OffLineDataSyncDB>("UPDATE OffLineDataSyncDB set flag=? Where flag=1 AND TripLegId=?", flag, tripLegId);

                    return true;
                }

            }
            catch (SQLiteException ex)
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Unlike TrackDriverStatus, this class stores trip, driver and member ids with each event and
    /// keeps the event time as a nullable DateTime.
    /// </summary>
    public class TrackDriverStatus_old
    {
        public int tripLegId { get; set; }
        public int driverId { get; set; }
        public int memberId { get; set; }
        public string eventType { get; set; }
        public DateTime? eventTime { get; set; }
        public int flag { get; set; }
    }

    public class TrackDriverStatusDB
    {
        /// <summary>
        /// Wraps a list of TrackDriverStatus events.
        /// </summary>
        public List<TrackDriverStatus> trackDriversReq { get; set; }
    }


    /// <summary>
    /// Groups a trip's status events under shared trip, driver, vehicle and member ids. The
    /// constructor starts the list empty, so it is never null after construction unless it is
    /// reassigned.
    /// </summary>
    public class OffLineDataSync
    {
        public List<TrackDriverStatus> trackDriverList { get; set; }
        public string DriverNote { get; set; }
        public DateTime? CreateTime { get; set; }
        public int Flag { get; set; }
        public int TripLegId { get; set; }
        public int DriverId { get; set; }
        public int vehicleId { get; set; }
        public int MemberId { get; set; }

        public OffLineDataSync()
        {
            trackDriverList = new List<TrackDriverStatus>();
        }
    }

    public class TrackDriverStatus
    {
        public int SequesnceId { get; set; }
        public string EventType { get; set; }

        /// <summary>
        /// A nullable TimeSpan, whereas OffLineDataSyncDB keeps EventTime as a string, so moving
        /// events between the two needs a conversion.
        /// </summary>
        public TimeSpan? EventTime { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public int Flag { get; set; }
    }


    /// <summary>
    /// One row combines OffLineDataSync's shared fields with the fields of a single
    /// TrackDriverStatus event; CreateTime and the event list have no counterpart here.
    /// </summary>
    public class OffLineDataSyncDB
    {
      
        public string DriverNote { get; set; }
        public int Flag { get; set; }
        public int TripLegId { get; set; }
        public int DriverId { get; set; }
        public int MemberId { get; set; }
        public int vehicleId { get; set; }

        public int SequesnceId { get; set; }
        public string EventType { get; set; }

        public string EventTime { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
    }

}
