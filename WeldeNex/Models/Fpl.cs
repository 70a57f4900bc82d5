/*
 * Maps rows of the fpl table keyed by Id, one property per column; every numeric column is a
 * nullable long, so version, position and location may each be null.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("fpl")]
    public class Fpl
    {
        /// <summary>
        /// Id has no Column attribute and binds by its property name; the other properties name
        /// their columns explicitly, so renaming a property does not change the column it reads.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("filename")]
        public string Filename { get; set; }
        [Column("departure ")]
        public string Departure { get; set; }
        [Column("destination ")]
        public string Destination { get; set; }
        [Column("description")]
        public string Description { get; set; }
        [Column("notes")]
        public string Notes { get; set; }
        [Column("version")]
        public long? Version { get; set; }
        [Column("position")]
        public long? Position { get; set; }
        [Column("location")]
        public long? Location { get; set; }
    }
}
