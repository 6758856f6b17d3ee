/*
 * Maps a dictionary row, with its SQL text and an Enable flag, and its item rows. The Navigate
 * attribute ties DicList to items by their DicId column, which is what Includes reads to fill the
 * list.
 */
using SqlSugar;

namespace DORDEBEXWCS_Model.Models
{
    public class Sys_Dictionary
    {
        public int DicId { get; set; }

        public string DicNo { get; set; }

        public string Config { get; set; }

        public string DBSql { get; set; }

        public int Enable { get; set; }

        [Navigate(NavigateType.OneToMany, nameof(Sys_DictionaryList.DicId))]
        public List<Sys_DictionaryList> DicList { get; set; }
    }

    public class Sys_DictionaryList
    {
        public int DicId { get; set; }

        public string DicName { get; set; }

        public string DicValue { get; set; }

        public int OrderNo { get; set; }
    }
}
