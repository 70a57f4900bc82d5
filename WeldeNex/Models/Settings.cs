/*
 * Maps rows of the settings table, each a named value within a group, keyed by setting_id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("settings")]
    public class Settings
    {
        [System.ComponentModel.DataAnnotations.Key]
        [Column("setting_id")]
        public long SettingId { get; set; }
        [Column("setting_group")]
        public string SettingGroup { get; set; }
        [Column("setting_name")]
        public string SettingName { get; set; }
        [Column("setting_value")]
        public string SettingValue { get; set; }
        /// <summary>
        /// The three is-flags are held as nullable integers rather than booleans, so a null is
        /// distinct from zero and code testing them must handle null.
        /// </summary>
        [Column("setting_isvisible")]
        public long? SettingIsvisible { get; set; }
        [Column("setting_iseditable")]
        public long? SettingIseditable { get; set; }
        [Column("setting_issystem")]
        public long? SettingIssystem { get; set; }
    }
}
