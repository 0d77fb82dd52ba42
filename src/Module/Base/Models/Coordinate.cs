/*
 * Holds a latitude and longitude pair. ToString renders 1.5 and 2 as "Lat=1.5, Long=2", using the
 * current culture's number format.
 */
namespace App.Module.Base.Models
{
    public class Coordinate
    {
        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public override string ToString()
        {
            return $"Lat={Latitude}, Long={Longitude}";
        }
    }
}
