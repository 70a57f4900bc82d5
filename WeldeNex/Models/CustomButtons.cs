/*
 * Maps each row of the custom_buttons table to one object keyed by butId; order and visibility are
 * nullable integers and the value is a nullable double, so any of them may be absent.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("custom_buttons")]
    public class CustomButtons
    {
        [System.ComponentModel.DataAnnotations.Key]
        [Column("butId")]
        public long ButId { get; set; }
        [Column("butName")]
        public string ButName { get; set; }
        [Column("butOrder")]
        public long? ButOrder { get; set; }
        [Column("butVisible")]
        public long? ButVisible { get; set; }
        [Column("butCommand")]
        public string ButCommand { get; set; }
        [Column("butValue")]
        public double? ButValue { get; set; }
    }
}
