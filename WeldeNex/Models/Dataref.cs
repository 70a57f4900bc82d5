/*
 * Maps rows of the dataref table; no property has a Column attribute, so each relies on its own
 * name to match a column, and Writable is held as text rather than a flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("dataref")]
    public class Dataref
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Writable { get; set; }
        public string Units { get; set; }
        public string Description { get; set; }
    }
}
