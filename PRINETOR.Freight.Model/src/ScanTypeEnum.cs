/*
 * Scan kinds numbered 1 to 7, with no JSON string converter attached.
 */
namespace PRINETOR.Freight.Model
{
    public enum ScanTypeEnum
    {
        InboundScan = 1,
        Overlabel = 2,
		AdjustDimension = 3,
		CustomClearanceCheck = 4,
		RTSReceiptScan = 5,
		DepotScan = 6,
		GPSortscan = 7
    }
}
