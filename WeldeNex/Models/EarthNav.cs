/*
 * Maps rows of the earth_nav table to objects keyed by Id, with every other property bound to its
 * column by an explicit Column attribute.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("earth_nav")]
    public class EarthNav
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        /// <summary>
        /// Numeric columns are split by type: rowCode, elevation and frequency are integers, while
        /// latitude, longitude, range and bearing are doubles; all are nullable, so a missing value
        /// loads as null.
        /// </summary>
        [Column("rowCode")]
        public long? RowCode { get; set; }
        [Column("latitude")]
        public double? Latitude { get; set; }
        [Column("longitude")]
        public double? Longitude { get; set; }
        [Column("elevation")]
        public long? Elevation { get; set; }
        [Column("frequency")]
        public long? Frequency { get; set; }
        [Column("range")]
        public double? Range { get; set; }
        [Column("bearing")]
        public double? Bearing { get; set; }
        [Column("identifier")]
        public string Identifier { get; set; }
        [Column("airport")]
        public string Airport { get; set; }
        [Column("region")]
        public string Region { get; set; }
        [Column("runway")]
        public string Runway { get; set; }
        [Column("name")]
        public string Name { get; set; }
    }
}
