/*
 * Holds two types: CustomTabs, mapped to the custom_tabs table and keyed by tabId, and TabConfig,
 * which has no table attribute and so is a plain object rather than a stored row.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("custom_tabs")]
    public class CustomTabs
    {
        [System.ComponentModel.DataAnnotations.Key]
        [Column("tabId")]
        public long TabId { get; set; }
        [Column("tabName")]
        public string TabName { get; set; }
        [Column("tabOrder")]
        public long? TabOrder { get; set; }
        [Column("tabVisible")]
        public long? TabVisible { get; set; }        
        [Column("tabURL")]
        public string TabUrl { get; set; }

    }

    public class TabConfig
    {
        public string TabName { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// Nullable, so it has three states, with null distinct from false.
        /// </summary>
        public bool? PlaneVisible { get; set; }
    }
}
