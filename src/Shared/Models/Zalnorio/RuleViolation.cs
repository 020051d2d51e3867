/*
 * Names a violated rule and gives a detail text; TbsErrorResponse embeds it.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class RuleViolation
    {
        public string Rule { get; set; }
        public string Detail { get; set; }
    }
}
