/*
 * Maps rows of the datasettings table with the same group, name, value and flag columns as the
 * settings table, but keyed by a property Id that has no Column attribute and so binds by name
 * instead of to setting_id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("datasettings")]
    public class Datasettings
    {
        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("setting_group")]
        public string SettingGroup { get; set; }
        [Column("setting_name")]
        public string SettingName { get; set; }
        [Column("setting_value")]
        public string SettingValue { get; set; }
        /// <summary>
        /// Flags are nullable integers, so a missing value loads as null rather than zero.
        /// </summary>
        [Column("setting_isvisible")]
        public long? SettingIsvisible { get; set; }
        [Column("setting_iseditable")]
        public long? SettingIseditable { get; set; }
        [Column("setting_issystem")]
        public long? SettingIssystem { get; set; }
    }
}
