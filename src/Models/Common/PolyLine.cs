namespace MeltaVo.Models.Common
{
    /// <summary>
    /// Body of the server's GetPolyLineData: the two end points as text.
    /// </summary>
    public class PolyLineRequest
    {
        public string SourceLat { get; set; }
        public string SourceLong { get; set; }
        public string DestinationLat { get; set; }
        public string DestinationLong { get; set; }
    }

    public class PolyLineResponse
    {
        public GoogleDirectionClassResult Result { get; set; }
    }

    public class GeoPolyLineResponse
    {
        public int StatusCode { get; set; }
        public int HasError { get; set; }
        public PolyLineResponse polyLineResponse { get; set; }
    }
}
