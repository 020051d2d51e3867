/*
 * Error reply with a type, title, numeric status, detail and instance, plus a rule violation that
 * may be null.
 */
using System;

namespace GalroVex.Shared.Models.Zalnorio
{
    public class TbsErrorResponse
    {
        public string Type { get; set; }
        public string Title { get; set; }
        public int Status { get; set; }
        public string Detail { get; set; }
        public string Instance { get; set; }
        public RuleViolation RuleViolation { get; set; }
    }
}
