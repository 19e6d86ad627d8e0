/* The certificate types a person registers with (RegisterInfoDTO.IdType). */
namespace VELRINIX.PEIS.PEClient.PERes
{
    public enum EnumCertificateType
    {
        /// <summary>身份证</summary>
        IdCard = 1,
    }
}
