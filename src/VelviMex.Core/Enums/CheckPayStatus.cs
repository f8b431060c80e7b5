/*
 * Tracks a check's status from New through paid, cashed, received back or voided; each status has
 * one label.
 */
namespace VelviMex.Core.Enums
{
    public enum CheckPayStatus
    {
        [EnumName("جدید")]	New = 0,
        [EnumName("پرداخت شده")]	Paid = 1,
        [EnumName("پاس شده")]	Cashed = 2,
        [EnumName("پس گرفته شده")]	RecievedBack = 3,
        [EnumName("باطل شده")]  Voided = 4,
    }
}
