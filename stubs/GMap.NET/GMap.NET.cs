// Stand-in for GMap.NET (no registry here serves it): the point type and the map type.
namespace GMap.NET
{
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }
        public double Lat { get; set; }
        public double Lng { get; set; }
    }
}

namespace GMap.NET.MapProviders
{
    public enum MapType
    {
        GoogleMap
    }
}
