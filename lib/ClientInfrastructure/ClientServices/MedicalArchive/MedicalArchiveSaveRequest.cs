/*
 * What the physician-visit screen saves for one person: the person's archive and the
 * occupational-disease archive, with the person's ID number and whether they changed.
 */
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive
{
    public class MedicalArchiveSaveRequest
    {
        public MedicalArchiveDTO MedicalArchiveDto { get; set; }

        public MedicalArchiveDTO OccupationalMedicalArchive { get; set; }

        public string PID { get; set; }

        public bool IsModified { get; set; }

        public bool IsUpdatedSignature { get; set; }
    }
}
