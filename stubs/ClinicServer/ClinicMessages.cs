// Stand-in for a clinic server (PELVETEC): its answers to the messages that the DORVEZO server sends, each built from the
// clinic's data and the values of the message. The data is one DataObject:
//   version, services ("name;1;name;0") - what is_alive tells;
//   list lpus: lpu {Code (the clinic's code), MOCode, Name, Address, inn, kpp, ogrn, list holidays, object AddressObject,
//     list Branches: branch {Code, Name, Address, LpuType, Category, list states, list workers, list services}}, the
//     states, workers and services in the form get_states, get_workers and get_services answer them;
//   list kladr: record {code, type, name, ...};  list request_types: {code, name, description};
//   list patients: patient {patient_id, lastname, firstname, fathername, birthday, policy, snils, document, sex,
//     list attachments {lpu_code, ac_id, list states {branch_code, state_number}, ...}, list entries {ac_id, ...},
//     list vaccinations {lpu_code, ...}, list fluorographies {lpu_code, date}};
//   list visits: visit {visit_id, patient_id, ...};  list records: recorded patient {lpu_code, date, ...};
//   list home_visits: home visit {homevisit_id, lpu_code, state (prepared, active, served, cancelled), logininfoid, ...}:
//     those the clinic has, and those prepared through the server, with the values of the prepare_homevisit message;
//   list persons, list registration_applications: what the server sent, kept by the clinic.
// A message the clinic does not know, or one naming an LPU, branch, patient or home visit it does not have, is answered
// with an "error" object whose Description tells why.
using System.Security.Cryptography;
using System.Text;
using VCLib.SDProcessing;

namespace ClinicServer
{
	public sealed class ClinicMessages
	{
		readonly DataObject clinic;
		readonly Dictionary<string, Func<DataObject, DataObject>> answers;

		public ClinicMessages(DataObject clinic)
		{
			this.clinic = clinic;
			answers = new Dictionary<string, Func<DataObject, DataObject>>
			{
				["is_alive"] = IsAlive,
				["set_dorvezo_service_status"] = SetServiceStatus,
				["GetLpus"] = GetLpus,
				["GetLpuBranches"] = GetLpuBranches,
				["GetRequestTypes"] = GetRequestTypes,
				["get_states"] = m => BranchList(m, "branch_states", "states", true),
				["get_workers"] = m => BranchList(m, "workers", "workers", false),
				["get_services"] = GetServices,
				["get_kladr_record"] = GetKladrRecord,
				["getPatientsID"] = m => PatientIds(m, false),
				["getPatientsIDReg"] = m => PatientIds(m, true),
				["get_patient_attachments2"] = GetPatientAttachments2,
				["get_doctor_visit_notify"] = GetDoctorVisitNotify,
				["get_doctor_visit_notify2"] = GetDoctorVisitNotify,
				["get_recorded_patient"] = GetRecordedPatient,
				["set_registration_application"] = SetRegistrationApplication,
				["PersonInfoData"] = PersonInfoData,
				["get_person_entries"] = GetPersonEntries,
				["get_patient_attachments"] = GetPatientAttachments,
				["VaccinationsFromAllLpu"] = Vaccinations,
				["GetLastDateFG"] = LastDateFG,
				["prepare_homevisit"] = PrepareHomeVisit,
				["homevisit"] = m => MoveHomeVisit(m, "prepared", "active"),
				["cancel_homevisit"] = m => MoveHomeVisit(m, "active", "cancelled"),
				["get_active_homevisits"] = m => HomeVisits(m, "active"),
				["get_served_homevisits"] = m => HomeVisits(m, "served"),
				["find_ac"] = FindAc,
			};
		}

		/// <summary>The answer to the message.</summary>
		public DataObject Answer(DataObject message)
		{
			lock (clinic)
			{
				if (!answers.TryGetValue(message.Name, out var answer))
					return Error("Неизвестное сообщение " + message.Name);
				try { return answer(message); }
				catch (NotFound ex) { return Error(ex.Message); }
			}
		}

		/// <summary>What the message names and the clinic does not have.</summary>
		sealed class NotFound : Exception
		{
			public NotFound(string message) : base(message) { }
		}

		static DataObject Error(string description)
		{
			var error = DataObject.GetNewInstance("error");
			error.SetString("Description", description);
			return error;
		}

		DataObjectList List(string name)
		{
			if (!clinic.TryGetList(name, out var list)) list = clinic.SetList(name);
			return list;
		}

		static DataObject Copy(DataObject d) { return DataObject.Deserialize(d.Xml); }

		/// <summary>A copy of the object under another name.</summary>
		static DataObject Copy(DataObject d, string name)
		{
			var copy = DataObject.GetNewInstance(name);
			copy.MergeFrom(Copy(d), true);
			return copy;
		}

		static string Hash(DataObjectList list)
		{
			var xml = string.Concat(list.Select(d => d.Xml));
			return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(xml)));
		}

		static string[] Split(string ids) { return (ids ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries); }

		/// <summary>The LPU of the code.</summary>
		DataObject Lpu(string code) { return List("lpus").FirstOrDefault(l => l.GetString("Code", true) == code) ?? throw new NotFound("ЛПУ с кодом " + code + " не найдено"); }

		/// <summary>The code of the LPU the message names.</summary>
		string LpuCode(DataObject m)
		{
			string code = m.GetString("lpu_code", true);
			Lpu(code);
			return code;
		}

		/// <summary>The branch of the code of the LPU.</summary>
		DataObject Branch(string lpuCode, string branchCode)
		{
			return (Lpu(lpuCode).TryGetList("Branches", out var branches) ? branches.FirstOrDefault(b => b.GetString("Code", true) == branchCode) : null)
				?? throw new NotFound("Филиал " + branchCode + " ЛПУ " + lpuCode + " не найден");
		}

		/// <summary>The LPU as GetLpus and GetLpuBranches tell it: its values and its branches without their lists.</summary>
		static DataObject LpuWithBranches(DataObject lpu, string name)
		{
			var answer = Copy(lpu, name);
			var branches = answer.SetList("Branches");
			if (lpu.TryGetList("Branches", out var own))
				foreach (var b in own)
				{
					var branch = Copy(b);
					branch.Remove("states");
					branch.Remove("workers");
					branch.Remove("services");
					branches.Add(branch);
				}
			return answer;
		}

		DataObject IsAlive(DataObject m)
		{
			var answer = DataObject.GetNewInstance("is_alive");
			answer.SetString("version", clinic.GetString("version", true) ?? "");
			answer.SetString("services", clinic.GetString("services", true) ?? "");
			return answer;
		}

		/// <summary>Turns the clinic's service on (status 1) or off in its services list.</summary>
		DataObject SetServiceStatus(DataObject m)
		{
			string name = m.GetString("service_name");
			string status = m.GetInt("status") == 1 ? "1" : "0";
			var pairs = Split(clinic.GetString("services", true)).ToList();
			int at = Enumerable.Range(0, pairs.Count / 2).Select(i => 2 * i).FirstOrDefault(i => pairs[i] == name, -1);
			if (at < 0) pairs.AddRange(new[] { name, status });
			else pairs[at + 1] = status;
			clinic.SetString("services", string.Join(";", pairs));
			var answer = DataObject.GetNewInstance("set_dorvezo_status_result");
			answer.SetString("service_name", name);
			answer.SetString("status", status);
			return answer;
		}

		DataObject GetLpus(DataObject m)
		{
			var answer = DataObject.GetNewInstance("Lpus");
			var list = answer.SetList("LpusList");
			foreach (var lpu in List("lpus"))
				list.Add(LpuWithBranches(lpu, "lpu"));
			return answer;
		}

		DataObject GetLpuBranches(DataObject m)
		{
			return LpuWithBranches(Lpu(m.GetString("lpu_code", true)), "LpuBranches");
		}

		DataObject GetRequestTypes(DataObject m)
		{
			var answer = DataObject.GetNewInstance("RequestTypes");
			var list = answer.SetList("typeGroups");
			foreach (var t in List("request_types"))
				list.Add(Copy(t));
			return answer;
		}

		/// <summary>The list of the branch named by lpu_code and branch_code, under its hash when asked.</summary>
		DataObject BranchList(DataObject m, string answerName, string listName, bool hash)
		{
			var branch = Branch(m.GetString("lpu_code", true), m.GetString("branch_code", true));
			var answer = DataObject.GetNewInstance(answerName);
			var list = answer.SetList(listName);
			if (branch.TryGetList(listName, out var own))
				foreach (var d in own)
					list.Add(Copy(d));
			if (hash)
				answer.SetString("hash", Hash(list));
			return answer;
		}

		DataObject GetServices(DataObject m)
		{
			var answer = BranchList(m, "services", "services", true);
			answer.SetInt("is_update3", 1);
			return answer;
		}

		DataObject GetKladrRecord(DataObject m)
		{
			string code = m.GetString("code"), type = m.GetString("type", true);
			var record = List("kladr").FirstOrDefault(r => r.GetString("code", true) == code && (type == null || r.GetString("type", true) == type));
			var answer = record == null ? DataObject.GetNewInstance("kladr_record") : Copy(record, "kladr_record");
			answer.SetInt("result", record == null ? 0 : 1);
			return answer;
		}

		/// <summary>
		/// The clinic's ids of the patients asked for, each with the cfrs_id it came with: by policy or SNILS, or (Reg) by
		/// name, birthday and one of the ambulance card ids.
		/// </summary>
		DataObject PatientIds(DataObject m, bool byCards)
		{
			var answer = DataObject.GetNewInstance("patient_ids");
			var found = answer.SetList("patients");
			foreach (var asked in m.GetList("patients"))
			{
				var patient = List("patients").FirstOrDefault(p => byCards ? SamePerson(p, asked) && HasCard(p, Split(asked.GetString("ambulance_cardids", true)))
					: Same(p, asked, "policy") || Same(p, asked, "snils"));
				if (patient == null)
					continue;
				var f = found.Add("patient");
				f.SetString("cfrs_id", asked.GetString("cfrs_id"));
				f.SetString("patient_id", patient.GetString("patient_id"));
				f.SetString("snils", patient.GetString("snils", true) ?? "");
				f.SetString("policy", patient.GetString("policy", true) ?? "");
			}
			return answer;
		}

		static bool Same(DataObject a, DataObject b, string name)
		{
			string v = b.GetString(name, true);
			return !string.IsNullOrEmpty(v) && a.GetString(name, true) == v;
		}

		static bool SamePerson(DataObject p, DataObject asked)
		{
			return Same(p, asked, "lastname") && Same(p, asked, "firstname") && (p.GetString("fathername", true) ?? "") == (asked.GetString("fathername", true) ?? "")
				&& p.GetDateTime("birthday").Date == asked.GetDateTime("birthday").Date;
		}

		static bool HasCard(DataObject p, string[] cards)
		{
			return p.TryGetList("attachments", out var atts) && atts.Any(a => cards.Contains(a.GetString("ac_id", true)));
		}

		DataObject Patient(string id) { return List("patients").FirstOrDefault(p => string.Equals(p.GetString("patient_id", true), id, StringComparison.OrdinalIgnoreCase)); }

		DataObject GetPatientAttachments2(DataObject m)
		{
			string id = m.GetString("patient_id");
			var patient = Patient(id);
			if (patient == null)
				return Error("Пациент " + id + " не найден");
			var answer = DataObject.GetNewInstance("patient_attachments");
			if (patient.Contains("sex"))
				answer.SetString("sex", patient.GetString("sex"));
			var list = answer.SetList("attachments");
			if (patient.TryGetList("attachments", out var atts))
				foreach (var a in atts)
					list.Add(Copy(a));
			return answer;
		}

		/// <summary>The visits not yet told to the server; those it says it has handled (notify_done) are forgotten.</summary>
		DataObject GetDoctorVisitNotify(DataObject m)
		{
			var done = Split(m.GetString("notify_done", true));
			var visits = List("visits");
			visits.RemoveAll(v => done.Contains(v.GetString("visit_id", true), StringComparer.OrdinalIgnoreCase));
			var answer = DataObject.GetNewInstance("doctor_visit_notify_list");
			answer.SetInt("result", 0);
			if (clinic.Contains("NewVersion"))
				answer.SetString("NewVersion", clinic.GetString("NewVersion"));
			var list = answer.SetList("visits");
			foreach (var v in visits)
				list.Add(Copy(v));
			return answer;
		}

		/// <summary>For each LPU asked for, the patients recorded to it between record_start and record_end.</summary>
		DataObject GetRecordedPatient(DataObject m)
		{
			var answer = DataObject.GetNewInstance("recorded_patient");
			var lpuss = answer.SetList("lpuss");
			foreach (var asked in m.GetList("lpus"))
			{
				var lpu = lpuss.Add("lpu");
				lpu.SetString("archive_id", asked.GetString("archive_id"));
				DateTime start = asked.GetDateTime("record_start"), end = asked.GetDateTime("record_end");
				var records = lpu.SetList("lpu_records");
				foreach (var r in List("records").Where(r => r.GetString("lpu_code", true) == asked.GetString("lpu_code", true)))
					if (r.GetDateTime("date") >= start && r.GetDateTime("date") <= end)
						records.Add(Copy(r));
			}
			return answer;
		}

		/// <summary>
		/// Keeps the registration applications sent; on a check, answers each kept one as processed: accepted (2) when
		/// the clinic has its LPU, refused (3) when not.
		/// </summary>
		DataObject SetRegistrationApplication(DataObject m)
		{
			var kept = List("registration_applications");
			if (m.TryGetList("registrations", out var sent))
				foreach (var r in sent)
					kept.Add(Copy(r));
			var answer = DataObject.GetNewInstance("registration_application");
			answer.SetInt("result", 1);
			if (m.Contains("check"))
			{
				var processed = answer.SetList("processed");
				foreach (var r in kept)
				{
					string code = r.GetString("lpu_code", true);
					bool known = List("lpus").Any(l => l.GetString("Code", true) == code || l.GetString("MOCode", true) == code);
					var p = processed.Add("registration");
					p.SetString("registrationid", r.GetString("registrationid"));
					p.SetInt("status_app", known ? 2 : 3);
					if (!known)
						p.SetString("comments_lpu", "ЛПУ с кодом " + code + " не найдено");
					p.SetDateTime("date_processing", DateTime.Now);
				}
				kept.Clear();
			}
			return answer;
		}

		/// <summary>Keeps the persons sent (by PersonID) and tells how many it has.</summary>
		DataObject PersonInfoData(DataObject m)
		{
			var persons = List("persons");
			foreach (var p in m.GetList("Persons"))
			{
				persons.RemoveAll(k => k.GetString("PersonID", true) == p.GetString("PersonID", true));
				persons.Add(Copy(p));
			}
			var answer = DataObject.GetNewInstance("PersonInfoData");
			answer.SetInt("count", persons.Count);
			return answer;
		}

		IEnumerable<DataObject> Attachments(string[] cards)
		{
			return List("patients").SelectMany(p => p.TryGetList("attachments", out var atts) ? atts : new DataObjectList())
				.Where(a => cards.Contains(a.GetString("ac_id", true), StringComparer.OrdinalIgnoreCase));
		}

		/// <summary>The entries of each ambulance card asked for (acs).</summary>
		DataObject GetPersonEntries(DataObject m)
		{
			var answer = DataObject.GetNewInstance("person_entries");
			var cards = answer.SetList("ambulance_cards");
			foreach (var a in Attachments(Split(m.GetString("acs", true))))
			{
				string ac = a.GetString("ac_id");
				var card = cards.Add("ambulance_card");
				card.SetString("ac_id", ac);
				var entries = card.SetList("entries");
				foreach (var p in List("patients"))
					if (p.TryGetList("entries", out var own))
						foreach (var e in own.Where(e => string.Equals(e.GetString("ac_id", true), ac, StringComparison.OrdinalIgnoreCase)))
							entries.Add(Copy(e));
			}
			return answer;
		}

		/// <summary>The attachments of the ambulance cards asked for (acs).</summary>
		DataObject GetPatientAttachments(DataObject m)
		{
			var answer = DataObject.GetNewInstance("patient_attcahments");
			var list = answer.SetList("attachments");
			foreach (var a in Attachments(Split(m.GetString("acs", true))))
				list.Add(Copy(a, "attachment"));
			return answer;
		}

		/// <summary>The records of the list (vaccinations, fluorographies) made in the LPU asked for, of the patient of the policy or SNILS.</summary>
		IEnumerable<DataObject> Records(DataObject m, string listName)
		{
			string code = LpuCode(m);
			var patient = List("patients").FirstOrDefault(p => Same(p, m, "policy") || Same(p, m, "snils")) ?? throw new NotFound("Пациент не найден");
			return patient.TryGetList(listName, out var list) ? list.Where(r => r.GetString("lpu_code", true) == code) : Enumerable.Empty<DataObject>();
		}

		DataObject Vaccinations(DataObject m)
		{
			var answer = DataObject.GetNewInstance(m.Name);
			var list = answer.SetList("vaccinations");
			foreach (var v in Records(m, "vaccinations"))
				list.Add(Copy(v));
			return answer;
		}

		/// <summary>The date of the patient's latest fluorography in the LPU, when there is one.</summary>
		DataObject LastDateFG(DataObject m)
		{
			var dates = Records(m, "fluorographies").Select(f => f.GetDateTime("date")).ToList();
			var answer = DataObject.GetNewInstance(m.Name);
			if (dates.Count > 0)
				answer.SetDateTime("last_date", dates.Max());
			return answer;
		}

		/// <summary>Keeps a new home visit of the LPU, prepared, with the values of the message; tells it with its homevisit_id.</summary>
		DataObject PrepareHomeVisit(DataObject m)
		{
			LpuCode(m);
			var visit = Copy(m, "home_visit");
			visit.SetGuid("homevisit_id", Guid.NewGuid());
			visit.SetString("state", "prepared");
			List("home_visits").Add(visit);
			return Copy(visit, m.Name);
		}

		/// <summary>Moves the home visit of the LPU named by homevisit_id from one state to the next (booked, cancelled); tells it.</summary>
		DataObject MoveHomeVisit(DataObject m, string from, string to)
		{
			string code = LpuCode(m), id = m.GetString("homevisit_id", true);
			var visit = List("home_visits").FirstOrDefault(v => v.GetString("lpu_code", true) == code && v.GetString("state", true) == from
				&& string.Equals(v.GetString("homevisit_id", true), id, StringComparison.OrdinalIgnoreCase)) ?? throw new NotFound("Вызов на дом " + id + " не найден");
			visit.SetString("state", to);
			return Copy(visit, m.Name);
		}

		/// <summary>
		/// The home visits of the LPU in the state, of the user (logininfoid) who called them: the server sends no ambulance
		/// card ids (acs is empty).
		/// </summary>
		DataObject HomeVisits(DataObject m, string state)
		{
			string code = LpuCode(m);
			var answer = DataObject.GetNewInstance(m.Name);
			var list = answer.SetList("home_visits");
			foreach (var v in List("home_visits").Where(v => v.GetString("lpu_code", true) == code && v.GetString("state", true) == state && Same(v, m, "logininfoid")))
				list.Add(Copy(v));
			return answer;
		}

		static readonly string[][] searchFields = { new[] { "policy_number", "policy" }, new[] { "document_number", "document" },
			new[] { "lastname", "lastname" }, new[] { "firstname", "firstname" }, new[] { "fathername", "fathername" } };

		/// <summary>
		/// The ambulance cards of the LPU (of its branch, when one is named) of the patients that have each value the
		/// search gives: policy, document, names and birth year.
		/// </summary>
		DataObject FindAc(DataObject m)
		{
			string code = LpuCode(m), branchCode = m.GetString("branch_code", true), year = m.GetString("birthyear", true);
			if (!string.IsNullOrEmpty(branchCode))
				Branch(code, branchCode);
			var answer = DataObject.GetNewInstance("find_ac_result");
			var list = answer.SetList("find_ac_result_list");
			foreach (var p in List("patients").Where(p => searchFields.All(f => string.IsNullOrEmpty(m.GetString(f[0], true)) || p.GetString(f[1], true) == m.GetString(f[0], true))
				&& (string.IsNullOrEmpty(year) || p.GetDateTime("birthday").Year.ToString() == year)))
				if (p.TryGetList("attachments", out var atts))
					foreach (var a in atts.Where(a => a.GetString("lpu_code", true) == code && (string.IsNullOrEmpty(branchCode)
						|| a.TryGetList("states", out var states) && states.Any(s => s.GetString("branch_code", true) == branchCode))))
					{
						var ac = Copy(a, "ac");
						ac.SetString("patient_id", p.GetString("patient_id"));
						list.Add(ac);
					}
			return answer;
		}
	}
}
