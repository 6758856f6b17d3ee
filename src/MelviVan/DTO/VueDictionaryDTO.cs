/*
 * Carries a dictionary's number, its config and data of any type.
 */
namespace DORDEBEXWCS_DTO.System
{
    public class VueDictionaryDTO
    {
        public string DicNo { get; set; }

        public string Config { get; set; }

        public object Data { get; set; }
    }
}
