namespace MeltaVo.Droid.Helper
{
    /// <summary>
    /// Request codes of the navigation intents to the pickup and the drop-off.
    /// </summary>
    public enum RequestValue
    {
        pickRequest = 10,
        dropRequest = 11
    }
}
