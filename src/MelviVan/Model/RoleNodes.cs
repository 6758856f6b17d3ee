/*
 * Holds only a role id; GetDictionaries takes lists of these.
 */
namespace DORDEBEXWCS_Model.Models.System
{
    public class RoleNodes
    {
        public int Id { get; set; }
    }
}
