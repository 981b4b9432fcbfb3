/*
 * A reduced level-of-service record with just id, name and ServiceArrangementTime, and a reply
 * carrying a list of them with StatusCode and an int HasError.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.RequestTrip
{
    public class LosDelay
    {
        public int LevelOfServiceId { get; set; }
        public string LevelOfServiceName { get; set; }
        public int ServiceArrangementTime { get; set; }

    }

    public class LosDelayResponse
    {
        public int StatusCode { get; set; }
        public List<LosDelay> LosDelay { get; set; }
        public int HasError { get; set; }
    }
}
