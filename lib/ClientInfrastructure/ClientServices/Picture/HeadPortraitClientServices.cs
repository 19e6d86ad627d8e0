/*
 * Looks up stored picture records on the server, either by examination code plus file code or by a
 * person's ID number. The code lookup never returns null: with no match it gives a new empty
 * record. The ID lookup returns null for an empty ID or no match, and takes the last match when
 * several exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture
{
    public class HeadPortraitClientServices : ClientServicesBase<HeadPortraitDTO>
    {
        public HeadPortraitClientServices(IRestRepository<HeadPortraitDTO> repository) : base(repository)
        {
        }

        /// <summary>The stored picture record of one examination and file code (an empty one when none is stored).</summary>
        public async Task<HeadPortraitDTO> GetStoredPicture(HeadPortraitDTO dto) =>
            (await WhereAsync(p => p.PECode == dto.PECode && p.FilesCode == dto.FilesCode, new { dto.PECode, dto.FilesCode })).FirstOrDefault() ?? new HeadPortraitDTO();

        /// <summary>某人（身份证号）的头像（无则 null）</summary>
        public async Task<HeadPortraitDTO> GetHeadPortraitByPidAsync(string pid) =>
            string.IsNullOrEmpty(pid) ? null : (await WhereAsync(p => p.PID == pid, new { PID = pid })).LastOrDefault();
    }
}
