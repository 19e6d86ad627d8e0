/* The parent ids (Pid) of the code dictionary's kinds of entries. */
namespace VELRINIX.PEIS.PEClient.PERes
{
    public enum EnumDictType
    {
        /// <summary>婚姻状况</summary>
        Married = 2,

        /// <summary>职业状态</summary>
        JobState = 49,

        /// <summary>工种</summary>
        JobType = 53,

        /// <summary>证件类型</summary>
        CertificateType = 54,

        /// <summary>科室类型</summary>
        DepartmentType = 60,

        /// <summary>项目分类（其中 Pid 94 的为危害因素）</summary>
        ProjCategory = 94,
    }
}
