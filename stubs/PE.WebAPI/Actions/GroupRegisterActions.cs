/*
 * Actions of the registration screen: registrations (resource RegisterInfo) found by exact fields,
 * removed by PE code or number, inserted with a PE code, number, ids and dates given here (and the
 * person's archive, MedicalArchive, when they have none); and the hospital
 * system's calls (resource HIS) answered from its stores: patients by card (SickBasicInfo),
 * green-channel persons (GreenChannelPersonBasicInfo), the age for a generated PE number, and the
 * registration insert.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static partial class Actions
    {
        private static bool RegisterFieldsMatch(JObject record, JObject fields) =>
            fields.Properties().All(f => FieldTextEquals(record.GetValue(f.Name, StringComparison.OrdinalIgnoreCase), f.Value));

        /// <summary>第一个各字段都相等的登记；没有条件时不查</summary>
        public static Result RegisterInfo_Find(DataStore store, JObject body)
        {
            if (!body.Properties().Any()) return Result.Fail("缺少查询条件");
            var found = store.All("RegisterInfo").FirstOrDefault(r => RegisterFieldsMatch(r, body));
            return found == null ? Result.Fail("未找到登记") : Result.Ok(found, 1);
        }

        /// <summary>删除体检编码（或登记号）相同的登记</summary>
        public static Result RegisterInfo_Remove(DataStore store, JObject body)
        {
            string peCode = (string)body["PECode"];
            string regNumber = body["RegNumber"]?.ToString();
            int removed = store.All("RegisterInfo").RemoveAll(r =>
                !string.IsNullOrEmpty(peCode) ? FieldTextEquals(r["PECode"], peCode) : !string.IsNullOrEmpty(regNumber) && FieldTextEquals(r["RegNumber"], regNumber));
            return removed == 0 ? Result.Fail("未找到登记") : Result.Ok(removed, removed, "删除成功");
        }

        /// <summary>登记入库（body.RegisterInfoDto 及门诊明细 OutpatientData）</summary>
        public static Result RegisterInfo_Insert(DataStore store, JObject body)
        {
            var register = body["RegisterInfoDto"] as JObject ?? body;
            var saved = SaveRegister(store, register);
            foreach (var detail in (body["OutpatientData"] as JArray ?? new JArray()).Children<JObject>())
            {
                detail["PECode"] = saved["PECode"];
                store.Save("MedicalRecordDetail", detail);
            }
            return Result.Ok(saved, 1, "登记成功");
        }

        /// <summary>医院系统的登记入库</summary>
        public static Result HIS_Insert(DataStore store, JObject body) => Result.Ok(SaveRegister(store, body), 1, "登记成功");

        /// <summary>
        /// 新登记给体检编码（日期+序号，职业病登记 IsOccupationalDiseases 前加 ZY）和登记号，及后续各屏所读的
        /// PEID、登记编号、病历号、组别（GroupNumber 与 UnitGroupNumber 同值，TeamCode）、登记与到检日期；体检编码已有的替换原登记并留其所给；此人（身份证号）无档案时建档
        /// </summary>
        private static JObject SaveRegister(DataStore store, JObject register)
        {
            var list = store.All("RegisterInfo");
            register.Remove("Id");
            if (string.IsNullOrEmpty((string)register["PECode"]))
            {
                string prefix = ((bool?)register["IsOccupationalDiseases"] == true ? "ZY" : "") + DateTime.Now.ToString("yyyyMMdd");
                int next = list.Select(r => (string)r["PECode"]).Where(c => c != null && c.StartsWith(prefix) && c.Length > prefix.Length)
                    .Select(c => int.TryParse(c.Substring(prefix.Length), out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
                register["PECode"] = prefix + next.ToString("D4");
            }
            var existing = list.FirstOrDefault(r => FieldTextEquals(r["PECode"], register["PECode"]));
            if (register["RegNumber"] == null || register["RegNumber"].Type == JTokenType.Null || (long?)register["RegNumber"] == 0)
            {
                register["RegNumber"] = existing?["RegNumber"] ?? list.Select(r => (long?)r["RegNumber"] ?? 0).DefaultIfEmpty(0).Max() + 1;
            }
            if (existing != null) register["Id"] = DataStore.IdOf(existing);
            // 空值与未给的编号 0 都算没给
            static JToken Given(JToken token) => string.IsNullOrEmpty(token?.ToString()) || token.ToString() == "0" ? null : token;
            string id = register["RegNumber"].ToString();
            // 登记列表的分组编号名为 GroupNumber，功能窗口等读 UnitGroupNumber：只给了其一的两名都带上
            register["UnitGroupNumber"] = Given(register["UnitGroupNumber"]) ?? register["GroupNumber"];
            register["GroupNumber"] = Given(register["GroupNumber"]) ?? register["UnitGroupNumber"];
            foreach (var (name, made) in new (string, JToken)[] { ("PEID", register["RegNumber"]), ("IdRegisterInfo", id), ("RegsiterID", id), ("MedicalNo", register["PECode"]), ("TeamCode", register["UnitGroupNumber"]), ("RegsiterDate", DateTime.Now), ("RealityDate", DateTime.Now) })
            {
                register[name] = Given(register[name]) ?? Given(existing?[name]) ?? made;
            }
            if (Given(register["IdNumber"]) != null && !store.All("MedicalArchive").Any(a => FieldTextEquals(a["PID"], register["IdNumber"])))
            {
                store.Save("MedicalArchive", new JObject { ["PID"] = register["IdNumber"], ["MedicalNo"] = register["PECode"], ["ReservationNumber"] = register["ReservationNumber"] });
            }
            return (JObject)store.Save("RegisterInfo", register);
        }

        /// <summary>按身份证号（cardNO）查医院病人</summary>
        public static Result HIS_SickBasicInfo(DataStore store, JObject body)
        {
            var sick = store.All("SickBasicInfo").FirstOrDefault(s => !string.IsNullOrEmpty((string)body["cardNO"]) && FieldTextEquals(s["cardNO"], body["cardNO"]));
            return sick == null ? Result.Fail("未找到病人") : Result.Ok(sick, 1);
        }

        /// <summary>按卡号、门诊号、住院号或体检编码查绿色通道人员</summary>
        public static Result HIS_GetGreenChannelPersonBasicInfo(DataStore store, JObject body)
        {
            var keys = new[] { "CardNumber", "OutpatientNumber", "InpatientNumber", "PECode" }.Where(k => !string.IsNullOrEmpty((string)body[k])).ToList();
            var person = keys.Count == 0 ? null : store.All("GreenChannelPersonBasicInfo").FirstOrDefault(p => keys.Any(k => FieldTextEquals(p[k], body[k])));
            return person == null ? Result.Fail("不是绿色通道人员") : Result.Ok(person, 1);
        }

        /// <summary>为病人（patientNo）生成体检号时的年龄：病人有出生日期时按其算，否则用传来的 Age</summary>
        public static Result HIS_GeneratePENumberHYLC(DataStore store, JObject body)
        {
            var sick = store.All("SickBasicInfo").FirstOrDefault(s => !string.IsNullOrEmpty((string)body["patientNo"]) && FieldTextEquals(s["patientNo"], body["patientNo"]));
            if (sick == null) return Result.Fail("未找到病人");
            int age = (int?)body["Age"] ?? 0;
            if (DateTime.TryParse((string)sick["birthday"], out var birthday))
            {
                age = DateTime.Today.Year - birthday.Year - (DateTime.Today < birthday.AddYears(DateTime.Today.Year - birthday.Year) ? 1 : 0);
            }
            return Result.Ok(new JObject { ["age"] = age.ToString() }, 1);
        }
    }
}
