/*
 * Client services of the hospital information system (HIS) links that the registration and
 * diagnosis screens take in: the patient-category contrast, the HIS basic dictionaries, the HIS
 * applications and the charge details. The view models call none of their members (the
 * contrast list is read through the client's own HTTP helper), so they hold none.
 */
namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.HIS
{
    /// <summary>医保病人类别对照</summary>
    public class HISContrastClientServices
    {
    }

    /// <summary>HIS 基础字典</summary>
    public class HISBasicDicClientServices
    {
    }

    /// <summary>HIS 申请单</summary>
    public class HisApplyClientServices
    {
    }

    /// <summary>收费明细</summary>
    public class ChargeDetailedClientServices
    {
    }
}
