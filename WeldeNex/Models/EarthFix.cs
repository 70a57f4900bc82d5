/*
 * Maps rows of the earth_fix table keyed by Id, with named columns for identifier, coordinates,
 * airport, region and waypoint type.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("earth_fix")]
    public class EarthFix
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("identifier")]
        public string Identifier { get; set; }
        /// <summary>
        /// Latitude and longitude are nullable doubles, so a row without coordinates loads with
        /// null rather than zero and callers must check before using them.
        /// </summary>
        [Column("latitude")]
        public double? Latitude { get; set; }
        [Column("longitude")]
        public double? Longitude { get; set; }
        [Column("airport")]
        public string Airport { get; set; }
        [Column("region")]
        public string Region { get; set; }
        [Column("waypointType")]
        public long? WaypointType { get; set; }
    }
}
