/*
 * Defines the entity for rows of the aircraft table, one property per column, with attributes that
 * name the table and each stored column so the property names can differ in case from the stored
 * names.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("aircraft")]
    public class Aircraft
    {
        /// <summary>
        /// Id carries no Column attribute and binds to its key column by its property name, while
        /// every other property names its column explicitly.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("acf_file")]
        public string AcfFile { get; set; }
        [Column("name")]
        public string Name { get; set; }
        [Column("descrip")]
        public string Descrip { get; set; }
        /// <summary>
        /// Version, livery and favorite are nullable integers, so a row may leave them empty and
        /// they load as null rather than zero.
        /// </summary>
        [Column("version")]
        public long? Version { get; set; }
        [Column("icao")]
        public string Icao { get; set; }
        [Column("tailnum")]
        public string Tailnum { get; set; }
        [Column("thumbnail")]
        public string Thumbnail { get; set; }
        [Column("livery")]
        public long? Livery { get; set; }
        [Column("favorite")]
        public long? Favorite { get; set; }
        [Column("class")]
        public string Class { get; set; }
        [Column("manufacturer")]
        public string Manufacturer { get; set; }
        [Column("creator")]
        public string Creator { get; set; }
        [Column("metadata")]
        public string Metadata { get; set; }
    }

}
