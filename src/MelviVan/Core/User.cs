/*
 * Holds one static super-admin flag that the whole process shares.
 */
namespace DORDEBEXWCS_Core.App
{
    public static class User
    {
        public static bool IsSuperAdmin { get; set; }
    }
}
