/*
 * Holds the airports table mapping plus two plain types without table attributes: RouteWaypoint,
 * one point of a route with position, leg values and text fields, and AirportWeather, a pair of
 * report strings. Only Airports is bound to stored columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("airports")]
    public class Airports
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("icao")]
        public string Icao { get; set; }
        [Column("elevation")]
        public long? Elevation { get; set; }
        [Column("name")]
        public string Name { get; set; }
        [Column("country")]
        public string Country { get; set; }
        [Column("latitude")]
        public double? Latitude { get; set; }
        [Column("longitude")]
        public double? Longitude { get; set; }
        [Column("iata")]
        public string Iata { get; set; }
        /// <summary>
        /// Transition altitude is held as text, unlike the numeric elevation, so any numeric use
        /// needs parsing first.
        /// </summary>
        [Column("transition_alt")]
        public string TransitionAlt { get; set; }
        [Column("airport_begin")]
        public long? AirportBegin { get; set; }
        [Column("airport_end")]
        public long? AirportEnd { get; set; }
        [Column("frequencies")]
        public string Frequencies { get; set; }
        [Column("boundaries")]
        public string Boundaries { get; set; }
        [Column("metadata")]
        public string Metadata { get; set; }
    }
    public class RouteWaypoint
    {
        /// <summary>
        /// These properties are non-nullable, so an unset numeric field reads as zero rather than
        /// null.
        /// </summary>
        public int id { get; set; }
        public int type { get; set; }
        public string  identifier { get; set; }
        public string via { get; set; }
        public double altitude { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        /// <summary>
        /// Typed as object, so metadata can hold any value and callers must cast or inspect it
        /// before use.
        /// </summary>
        public object metadata { get; set; }   
        public double heading { get; set; }
        public double distance { get; set; }
        public double leg { get; set; }
        public string current { get; set; }
        public string eta { get; set; }
    }

    public class AirportWeather
    {
        /// <summary>
        /// Both reports are kept as raw strings; nothing here parses them.
        /// </summary>
        public string METAR { get; set; }
        public string TAF { get; set; }

    }
}
