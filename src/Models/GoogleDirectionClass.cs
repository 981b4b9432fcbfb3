using System.Collections.Generic;

namespace MeltaVo.Models
{
    /// <summary>
    /// Google Directions reply; only the first route's overview polyline is read. The leaf classes
    /// (OverviewPolyline, Location, AddressComponent, ...) are in ProviderModel.cs.
    /// </summary>
    public class GoogleDirectionClass
    {
        public List<Route> routes { get; set; }
    }

    /// <summary>
    /// The same reply as passed on by the server's GetPolyLineData.
    /// </summary>
    public class GoogleDirectionClassResult : GoogleDirectionClass
    {
    }

    public class Route
    {
        public OverviewPolyline overview_polyline { get; set; }
    }

    /// <summary>
    /// One Google Geocoding result (GeoCodeJSONClass.results).
    /// </summary>
    public class Result1
    {
        public List<AddressComponent> address_components { get; set; }
        public string formatted_address { get; set; }
        public Geometry geometry { get; set; }
        public string place_id { get; set; }
    }

    public class Geometry
    {
        public Location location { get; set; }
    }
}
