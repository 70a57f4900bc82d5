/*
 * Maps each row of the positions table to one object keyed by Id, holding a named place with
 * coordinates, elevation, psi, speed, a start type, an image URL and location text.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("positions")]
    public class Positions
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }

        [Column("name")]
        public string Name { get; set; }
        [Column("descrip")]
        public string Descrip { get; set; }
        /// <summary>
        /// Coordinates, elevation, psi and speed are nullable doubles, so a row may leave any of
        /// them empty and it loads as null.
        /// </summary>
        [Column("latitude")]
        public double? Latitude { get; set; }
        [Column("longitude")]
        public double? Longitude { get; set; }
        [Column("elevation")]
        public double? Elevation { get; set; }
        [Column("psi")]
        public double? Psi { get; set; }
        [Column("speed")]
        public double? Speed { get; set; }

        [Column("type_start")]
        public long? TypeStart { get; set; }

        [Column("image_url")]
        public string ImageUrl { get; set; }

        [Column("country")]
        public string Country { get; set; }
        [Column("city")]
        public string City { get; set; }
        [Column("airport")]
        public string Airport { get; set; }
        [Column("runway")]
        public string Runway { get; set; }

        /// <summary>
        /// Metadata is a single string column, so any structure inside it must be parsed by the
        /// caller.
        /// </summary>
        [Column("metadata")] 
        public string Metadata { get; set; }

    }
}
