/*
 * A school record with location, contact and type fields. Label joins name, type, city and region
 * with dashes, giving "Name - Type - City - Region".
 */
using System;
using Newtonsoft.Json;

namespace Fenmerio.Models
{
    public class Schools
    {
        public string Name { get; set; }
        public GeoPoint Geopoint { get; set; }
        public string Region { get; set; }
        public string City { get; set; }
        public string Type { get; set; }
        public string Phone { get; set; }
        public string WebPage { get; set; }
        public string RectorName { get; set; }
        public int Id { get; set; }
        public string Label { get{
                return $"{Name} - {Type} - {City} - {Region}";
            } }
    }
}
