/*
 * Names default roles with explicit values 0 through 16, so reordering members keeps each number
 * unchanged.
 */
namespace TELNERA.Util
{
    public enum DefaultRole
    {
        /// <summary>
        /// Config, at zero, is default(DefaultRole).
        /// </summary>
        Config=0,
        Administrator = 1,
        Administrators=2,
        ChairmanOfTheBoard =3,
        VicePrecident =4,
        GeneralManager =5,
        ViceManager =6,
        Minister =7,
        ViceMinsiter =8,
        HumanResourceManager=9,
        HumanResource = 10,
        FinanceManager =11,
        Finance = 12,
        EquipmentManager =13,
        Equipment = 14,
        Staff = 15,
        User = 16,
    }
}
