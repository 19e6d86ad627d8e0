/*
 * Converts the server's DTOs into the client models the views bind: a personal-history
 * dictionary entry into a tree node.
 */
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.PEClient.Model
{
    public class DTOConvertToModel
    {
        public CodeDictTreeModel CodeDictTreeModelDto(PersonalHistoryDictionariesDTO dto) => new CodeDictTreeModel
        {
            Id = dto.Id,
            ParentId = dto.ParentId,
            DictCode = dto.DictionaryCode,
            Code = dto.DictionaryCode,
            Name = dto.DictionaryName,
            PEDictName = dto.DictionaryName,
            Header = dto.DictionaryName,
            Model = dto
        };
    }
}
