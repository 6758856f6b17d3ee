namespace DORDEBEXWCS_Core.App
{
    public static class User
    {
        public static int RoleId { get; set; }

        public static bool IsSuperAdmin { get; set; }
    }
}
