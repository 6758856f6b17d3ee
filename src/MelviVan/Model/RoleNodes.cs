namespace DORDEBEXWCS_Model.Models.System
{
    public class RoleNodes
    {
        public int Id { get; set; }

        public int ParentId { get; set; }

        public string RoleName { get; set; }
    }
}
