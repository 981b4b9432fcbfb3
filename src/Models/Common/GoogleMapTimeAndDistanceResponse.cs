/*
 * Shapes for a Google Distance Matrix JSON reply, with lower-case names that match its keys. There
 * is one Row per origin and one Element per destination, and each Element holds Distance and
 * Duration as display text plus a numeric value. GoogleMapTimeAndDistanceResponse itself has no
 * members.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.Common
{
    public class GoogleMapArriveTime
    {
        public List<string> destination_addresses { get; set; }
        public List<string> origin_addresses { get; set; }
        public List<Row> rows { get; set; }
        public string status { get; set; }
    }


    public class Distance
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Duration
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Element
    {
        public Distance distance { get; set; }
        public Duration duration { get; set; }
        public string status { get; set; }
    }

    public class Row
    {
        public List<Element> elements { get; set; }
    }

    public class GoogleMapTimeAndDistanceResponse
    {
        public GoogleMapTimeAndDistanceResponse()
        {
        }
    }
}
