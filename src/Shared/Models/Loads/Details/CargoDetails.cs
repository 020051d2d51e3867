/*
 * Cargo entry of a loading point: type, grade, designations, package quantity and unit, and
 * weight.
 */
namespace GalroVex.Shared.Models.Loads.Details
{
    public class CargoDetails
    {
        public string CargoType { get; set; }
        public string GoodsGrade { get; set; }
        public string SignoDesignation { get; set; }
        public string[] Designations { get; set; }
        /// <summary>
        /// Nullable decimals, so null means no value was given, which is distinct from zero.
        /// </summary>
        public decimal? PackageQuantity { get; set; }
        public string PackageUnit { get; set; }
        public decimal? EffectiveWeight { get; set; }
    }
}
