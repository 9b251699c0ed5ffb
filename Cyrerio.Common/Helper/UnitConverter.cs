/*
 * Converts millimetres to inches by dividing by 25.4, e.g. 50.8 mm gives 2 inches.
 */
namespace Cyrerio.Common.Helper
{
    /// <summary>
    /// 단위 변환
    /// </summary>
    public static class UnitConverter
    {
        public static double MmToInch(double mm)
        {
            return mm / 25.4;
        }
    }
}
