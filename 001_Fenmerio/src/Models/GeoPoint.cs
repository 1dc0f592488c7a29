/*
 * A coordinate pair stored as two doubles, Lat and Lng.
 */
namespace Fenmerio.Models
{
    public class GeoPoint
    {

        public double Lat { get; set; }
        public double Lng { get; set; }

    }
}
