namespace Cyrerio.Common
{
    /// <summary>
    /// 프린터 종류 (드라이버 이름으로 구분)
    /// </summary>
    public enum PrinterType
    {
        Unknown,
        Cyrerio,
        CyrerioMini,
        CyrerioGen2,
    }

    /// <summary>
    /// 카트리지 종류 (값 = 프린터가 보내는 숫자)
    /// </summary>
    public enum CartridgeType
    {
        SensorNotDetected = 0,
    }

    /// <summary>
    /// 배터리 상태
    /// </summary>
    public enum BatteryStatus
    {
        Suitable,
        Low,
    }
}
