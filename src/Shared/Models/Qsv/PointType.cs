/*
 * Loading or Offloading point; Loading is the zero default.
 */
namespace GalroVex.Shared.Models.Qsv;

public enum PointType
{
    Loading,
    Offloading
}
