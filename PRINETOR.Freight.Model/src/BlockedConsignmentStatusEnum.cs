namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// BlockedConsignmentStatus C# enumeration matching the BlockedConsignmentStatus table.
    /// </summary>
    public enum BlockedConsignmentStatusEnum
    {
        /// <summary>
        /// Values start at 1, so a default of 0 is not a defined status.
        /// </summary>
        Blocked = 1,

        Allowed = 2,

        Block_Declared_LIT = 3,
    }
}
