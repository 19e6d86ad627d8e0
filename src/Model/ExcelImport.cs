/*
 * One spreadsheet row of person data, held as a mutable property bag with no logic. Nothing here
 * validates the values, so any range or consistency check on the codes below has to be done by
 * whoever fills an instance.
 */
using System;
using System.Runtime.CompilerServices;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// Sex (0, 1, 9) and MaritalStatus (1 to 4, 9) are stored as decimal rather than an enum, so
    /// any number is accepted. Age and Birthday are separate fields that nothing keeps in
    /// agreement, and an unset Birthday reads as DateTime.MinValue.
    /// </summary>
    public class ExcelImport
    {
        /// <summary>
        /// 序号
        /// </summary>
        public decimal DisplayOrder { get; set; }
        /// <summary>
        /// 个人姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 性别（0-女，1-男，9-未说明）
        /// </summary>
        public decimal Sex { get; set; }
        /// <summary>
        /// 年龄
        /// </summary>
        public int Age { get; set; }
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday { get; set; }
        /// <summary>
        /// 婚姻状况代码
        /// 未婚1，已婚2，丧偶3，离婚4，其他9
        /// </summary>
        public decimal MaritalStatus { get; set; }
        /// <summary>
        /// 单位部门
        /// </summary>
        public string Department { get; set; }
        /// <summary>
        /// 工作工种
        /// </summary>
        public string GroupNumber { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactNumber { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNumber { get; set; }
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Mailbox { get; set; }
        /// <summary>
        /// 单位内部编号
        /// </summary>
        public string UnitRecordNo { get; set; }
        /// <summary>身份证、体格、职业史、吸烟饮酒史各列；Flag 为各列齐全("1")，Flag1 为导入行</summary>
        public string IDCard { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
        public string BP { get; set; }
        public string WrongProfession { get; set; }
        public string WrongTime { get; set; }
        public string WrongTimeLength { get; set; }
        public string RiskFactors { get; set; }
        public string SmokingHistory { get; set; }
        public string SmokingYear { get; set; }
        public string SmokingNumber { get; set; }
        public string IsDrinkingAlcohol { get; set; }
        public string TypesAlcoholDrinks { get; set; }
        public string DrinkingHistory { get; set; }
        public string DrinkingYear { get; set; }
        public string DrinkingNumber { get; set; }
        public string SourceOfComplaint { get; set; }
        public string Flag { get; set; }
        public string Flag1 { get; set; }

    }
}
