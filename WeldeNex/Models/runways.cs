/*
 * Maps each row of the runways table to one object keyed by Id, with columns that describe the
 * whole runway and two parallel sets, suffixed A and B, that repeat the same fields. Two extra
 * flags are marked NotMapped and live only in memory.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Metadata.Ecma335;

namespace WeldeNex.Models
{
    [Table("runways")]
    public class Runways
    {
        /// <summary>
        /// NotMapped excludes these flags from the table mapping, so they start false on each
        /// loaded row and hold only what running code sets on them.
        /// </summary>
        [NotMapped]
        public bool rwyA_hasILS { get; set; }
        [NotMapped]
        public bool rwyB_hasILS { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        public long Id { get; set; }
        [Column("airport")]
        public string Airport { get; set; }
        [Column("width")]
        public double? Width { get; set; }
        /// <summary>
        /// Surface, shoulder and the lighting and sign columns are nullable integers, so each holds
        /// a stored code or null; nothing here interprets the codes.
        /// </summary>
        [Column("surface")]
        public long? Surface { get; set; }
        [Column("shoulder")]
        public long? Shoulder { get; set; }
        [Column("smoothness")]
        public double? Smoothness { get; set; }
        [Column("centreLineLights")]
        public long? CentreLineLights { get; set; }
        [Column("edgeLighting")]
        public long? EdgeLighting { get; set; }
        [Column("autoSigns")]
        public long? AutoSigns { get; set; }
        /// <summary>
        /// First of the two sets: runwayA through REILA give the name, coordinates, displaced
        /// threshold, overrun, markings and lighting for the A end.
        /// </summary>
        [Column("runwayA")]
        public string RunwayA { get; set; }
        [Column("latitudeA")]
        public double? LatitudeA { get; set; }
        [Column("longitudeA")]
        public double? LongitudeA { get; set; }
        [Column("displacedThresholdA")]
        public double? DisplacedThresholdA { get; set; }
        [Column("overrunA")]
        public double? OverrunA { get; set; }
        [Column("runwayMarkingsA")]
        public long? RunwayMarkingsA { get; set; }
        [Column("approachLightingA")]
        public long? ApproachLightingA { get; set; }
        /// <summary>
        /// Column attributes keep stored names such as TDZLightingA and REILA while the properties
        /// use different casing, so renaming a property does not alter the column it maps to.
        /// </summary>
        [Column("TDZLightingA")]
        public long? TdzlightingA { get; set; }
        [Column("REILA")]
        public long? Reila { get; set; }
        /// <summary>
        /// Second set, mirroring the A columns one for one, so any field read for one end has its
        /// counterpart here.
        /// </summary>
        [Column("runwayB")]
        public string RunwayB { get; set; }
        [Column("latitudeB")]
        public double? LatitudeB { get; set; }
        [Column("longitudeB")]
        public double? LongitudeB { get; set; }
        [Column("displacedThresholdB")]
        public double? DisplacedThresholdB { get; set; }
        [Column("overrunB")]
        public double? OverrunB { get; set; }
        [Column("runwayMarkingsB")]
        public long? RunwayMarkingsB { get; set; }
        [Column("approachLightingB")]
        public long? ApproachLightingB { get; set; }
        [Column("TDZLightingB")]
        public long? TdzlightingB { get; set; }
        [Column("REILB")]
        public long? Reilb { get; set; }
        [Column("totalLength")]
        public double? TotalLength { get; set; }
    }
}
