/*
 * Four error kinds; UniquePerJob is the zero default value.
 */
namespace GalroVex.Shared.Models.Zalnorio;

public enum TbsGeneralError
{
    UniquePerJob,
    UniquePerTrucker,
    OutOfValidInterval,
    MonthlyLimitReached
}
