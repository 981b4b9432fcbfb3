namespace MeltaVo.Enums
{
    /// <summary>
    /// The logical table names SQLHelper.CreateDatabase compares.
    /// </summary>
    public class DatabaseTypes
    {
        public const string favouriteTable = "favouriteTable";
        public const string LocationHistoryTable = "LocationHistoryTable";
        public const string TrackDriverStatusTable = "TrackDriverStatusTable";
    }
}
