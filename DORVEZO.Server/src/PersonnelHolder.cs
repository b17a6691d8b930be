/*
 * Caches PERSONNEL records keyed by PersonnelID and builds two lookup maps over them on load. The
 * first maps a Snils value to a record. The second is a nested map: remote LPU code, then remote
 * branch code, then speciality group ID, then the PERSONNEL_LPU links that pass a long list of
 * activity checks. OnLoad builds both maps into the shared data dictionary, OnStart copies them
 * into the public fields, and OnUnload clears them. Saves and deletes keep only the Snils map in
 * step. Lookups run under the holder's reader lock, and the ones that go through the maps need
 * OnStart to have run, since the fields are null before it and after unload.
 */
using System;
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Common.Holders;
using PriteTra.Expression;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    public class PersonnelHolder : BaseObjectHolder<Guid, PERSONNEL>
    {
        public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "PersonnelHolder");
        /// <summary>
        /// Each constructor call overwrites this, so it refers to the most recently created
        /// instance.
        /// </summary>
        public static PersonnelHolder CurrentHolder;

        /// <summary>
        /// Replaced wholesale on each start and not changed by saves or deletes, so it reflects the
        /// links as they were at the last load.
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>>> LpuBrDSPL;
        /// <summary>
        /// While loading, the first record seen for a Snils value wins and later records with the
        /// same Snils are left out.
        /// </summary>
        public Dictionary<string, PERSONNEL> DictionarySnils;

        public PersonnelHolder()
            : base()
        {
            this.refreshMode = 1;
            this.TempTableMode = true;
            this.storedEntity = "DORVEZO.PERSONNEL";
            CurrentHolder = this;
        }

        /// <summary>
        /// OnLoad's filter reads the remote LPU options and activity flags, the remote servers, the
        /// branch, the speciality, the post type and its group code. GetStateSpeciality reads
        /// speciality codes and names. These paths are what bring those values in with each
        /// PERSONNEL.
        /// </summary>
        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection paths = base.GetRequiredAttributes();

            paths.Add(new Path(Step.All));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpuHolidays, Step.All));
            paths.Add(new Path(PERSONNEL.silPersonnelPreviewPicture, VCLib.Entities.FILE.siaName));
            paths.Add(new Path(PERSONNEL.silPersonPicture, VCLib.Entities.FILE.siaName));
            paths.Add(new Path(PERSONNEL.silPersonPicture, PERSON_PICTURE.siaStartX));
            paths.Add(new Path(PERSONNEL.silPersonPicture, PERSON_PICTURE.siaStartY));
            paths.Add(new Path(PERSONNEL.silPersonPicture, PERSON_PICTURE.siaPreviewSize));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, Step.All));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sicMedicalServicePersonnelLinkss, MEDICAL_SERVICE_PERSONNEL_LINKS.sipRemoteBranchMedicalService, REMOTE_BRANCH_MEDICAL_SERVICE.siaMedicalServiceIDRemoteBranch));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.siaCode));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.siaIsActive));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.siaLpuCode));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.sichOptions));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.sipSiteArea));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteLpu, REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaIsActive));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteBranch, REMOTE_BRANCH.siaCode));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipRemoteBranch, REMOTE_BRANCH.siaIsActive));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipSpeciality, Step.All));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipPostType, Step.All));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.silEstimatePersonneLpu, Step.All));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipPostType, POST_TYPE.sipSpecialityGroup, SPECIALITY_GROUP.siaName));
            paths.Add(new Path(PERSONNEL.sicPersonnelLpus, PERSONNEL_LPU.sipPostType, POST_TYPE.sipPostTypeGroup, VCLib.Entities.ENUMS.siaCode));
            paths.Add(new Path(PERSONNEL.sicPersonContacts, CONTACTS.siaContactsID));
            paths.Add(new Path(PERSONNEL.sicPersonContacts, CONTACTS.siaContactValue));
            paths.Add(new Path(PERSONNEL.sicPersonContacts, CONTACTS.siaDescr));
            paths.Add(new Path(PERSONNEL.sicPersonContacts, CONTACTS.sichContactType));
            paths.Add(new Path(PERSONNEL.sicPersonContacts, CONTACTS.siaOrderNum));
            paths.Add(new Path(PERSONNEL.silEstimate, Step.All));

            return paths;
        }

        protected override Guid GetHashKey(PERSONNEL bo)
        {
            return bo.PersonnelID.Value;
        }

        protected override void OnLoad(Dictionary<string, object> data)
        {
            base.OnLoad(data);

            // Works on the freshly loaded table passed in data rather than on the live fields, so
            // the new maps are built aside and only published in OnStart.
            var htbl = this.GetInnerHashtable(data);
            Dictionary<string, Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>>> localLpuBrDSPL = new Dictionary<string, Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>>>();
            Dictionary<string, PERSONNEL> dictionarySnils = new Dictionary<string, PERSONNEL>();
            foreach (PERSONNEL personnel in htbl.Values)
            {
                // Every loaded record must carry a non-null Snils value, because Dictionary
                // rejects null keys.
                if (!dictionarySnils.ContainsKey(personnel.Snils.Value))
                {
                    dictionarySnils.Add(personnel.Snils.Value, personnel);
                }
                // With spec_filter fixed at "3", the block below passes only links whose post type
                // group code is "3". For "1" or "2" the switch falls to default and skips the
                // link, and any other code fails the equality test.
                string spec_filter = "3";
                if (personnel.PersonnelLpus.Count > 0)
                {
                    //filling LpuBrDSPL
                    foreach (BaseObject bo in personnel.PersonnelLpus.Value)
                    {
                        PERSONNEL_LPU personnelLpu = bo as PERSONNEL_LPU;
                        //условия попадания записи в кэш
                        if ((personnelLpu.RemoteLpu.Options.Value & 0x0020) > 0 
                            && personnelLpu.RemoteBranch != null
                            && personnelLpu.PostType.SpecialityGroup != null
                            && personnelLpu.RemoteLpu.IsActive.Value
                            && personnelLpu.RemoteBranch.IsActive.Value
                            && personnelLpu.RemoteLpu.RemoteServers.IsActive.Value
                            && personnelLpu.PostType.IsActive.Value
                            && personnelLpu.Speciality.IsActive.Value
                            && !personnelLpu.IsFrozen.Value
                            && personnelLpu.IsActive.Value
                            && personnel.IsActive.Value
                            && (personnelLpu.RemoteLpu.Options.Value & 0x0020) > 0
                            )
                        {
                            // The group code is turned into a string so it can be compared with
                            // spec_filter.
                            string spec = personnelLpu.PostType.PostTypeGroup.Code.Value.ToString();
                            if (spec_filter != "0")
                            {
                                if (spec == "1" || spec == "2")
                                {
                                    switch (spec_filter)
                                    {
                                        case "1":
                                        case "2":
                                            break;
                                        default:
                                            continue;
                                    }
                                }
                                else
                                {
                                    if (spec != spec_filter)
                                    {
                                        continue;
                                    }
                                }
                            }
                            //построение хэша
                            Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>> pLpu;
                            Dictionary<Guid, List<PERSONNEL_LPU>> specGroup;
                            List<PERSONNEL_LPU> lpuList;
                            // Missing levels are created on the way down. A new LPU code gets all
                            // three levels with a one-item list, a new branch under a known LPU
                            // gets two, a new speciality group gets a new list, and otherwise the
                            // link is appended. Two links for LPU "A", branch "B" and group G end
                            // up in one list under A, B, G.
                            if (!localLpuBrDSPL.TryGetValue(personnelLpu.RemoteLpu.Code.Value, out pLpu))
                            {
                                pLpu = new Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>>();
                                specGroup = new Dictionary<Guid, List<PERSONNEL_LPU>>();
                                lpuList = new List<PERSONNEL_LPU>();
                                lpuList.Add(personnelLpu);
                                specGroup.Add(personnelLpu.PostType.SpecialityGroup.SpecialityGroupID.Value, lpuList);
                                pLpu.Add(personnelLpu.RemoteBranch.Code.Value, specGroup);
                                localLpuBrDSPL.Add(personnelLpu.RemoteLpu.Code.Value, pLpu);
                            }
                            else
                            {
                                if (!pLpu.TryGetValue(personnelLpu.RemoteBranch.Code.Value, out specGroup))
                                {
                                    specGroup = new Dictionary<Guid, List<PERSONNEL_LPU>>();
                                    lpuList = new List<PERSONNEL_LPU>();
                                    lpuList.Add(personnelLpu);
                                    specGroup.Add(personnelLpu.PostType.SpecialityGroup.SpecialityGroupID.Value, lpuList);
                                    pLpu.Add(personnelLpu.RemoteBranch.Code.Value, specGroup);
                                }
                                else
                                {
                                    if (!specGroup.TryGetValue(personnelLpu.PostType.SpecialityGroup.SpecialityGroupID.Value, out lpuList))
                                    {
                                        lpuList = new List<PERSONNEL_LPU>();
                                        lpuList.Add(personnelLpu);
                                        specGroup.Add(personnelLpu.PostType.SpecialityGroup.SpecialityGroupID.Value, lpuList);
                                    }
                                    else
                                    {
                                        lpuList.Add(personnelLpu);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // OnStart reads back exactly these two keys, so the names must match there.
            data["LpuBrDSPL"] = localLpuBrDSPL;
            data["DictionarySnils"] = dictionarySnils;
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            // The data indexer throws KeyNotFoundException if OnLoad did not store these keys.
            this.LpuBrDSPL = (Dictionary<string, Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>>>)data["LpuBrDSPL"];
            this.DictionarySnils = (Dictionary<string, PERSONNEL>)data["DictionarySnils"];
        }

        protected override void OnUnload()
        {
            base.OnUnload();

            // The dictionaries are cleared before the references are dropped, so any caller still
            // holding them sees them empty.
            if (this.LpuBrDSPL != null)
            {
                this.LpuBrDSPL.Clear();
                this.LpuBrDSPL = null;
            }

            if (this.DictionarySnils != null)
            {
                this.DictionarySnils.Clear();
                this.DictionarySnils = null;
            }
        }

        protected override PERSONNEL OnBaseObjectSave(PERSONNEL p)
        {
            p = base.OnBaseObjectSave(p);
            // Adds only objects of the stored entity whose Snils is not mapped yet. An existing
            // mapping for that Snils keeps pointing at the earlier object, and LpuBrDSPL is not
            // updated here.
            if (p.DataName == this.storedEntity && !this.DictionarySnils.ContainsKey(p.Snils.Value))
            {
                this.DictionarySnils.Add(p.Snils.Value, p);
                return p;
            }
            return p;
        }

        protected override void OnBaseObjectDelete(PERSONNEL p)
        {
            base.OnBaseObjectDelete(p);
            // Removes the mapping by Snils alone, even when it points at a different record that
            // shares this Snils.
            if (this.DictionarySnils.ContainsKey(p.Snils.Value))
            {
                this.DictionarySnils.Remove(p.Snils.Value);
            }
        }
        /// <summary>
        /// Returns the record for an exact, case-sensitive Snils match, or null when there is none.
        /// </summary>
        public PERSONNEL GetSnils(string snils)
        {
            AcquireReaderLock();
            try
            {
                PERSONNEL personnel_ret;
                this.DictionarySnils.TryGetValue(snils, out personnel_ret);
                return personnel_ret;
            }
            finally
            {
                ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Finds the person by Snils, then returns the first of all their PERSONNEL_LPU links (not
        /// only cached ones) whose speciality "Code_Name" string matches spec_code_name ignoring
        /// case. Code "12" and Name "Surgery" give "12_Surgery", which matches "12_surgery".
        /// Returns null when the person or a match is missing.
        /// </summary>
        public PERSONNEL_LPU GetStateSpeciality(string snils, string spec_code_name)
        {
            AcquireReaderLock();
            try
            {
                PERSONNEL p = GetSnils(snils);
                if (p == null)
                {
                    return null;
                }
                foreach (PERSONNEL_LPU pl in p.PersonnelLpus)
                {
                    string code_name = string.Format("{0}_{1}", pl.Speciality.Code.Value, pl.Speciality.Name.Value);
                    if (string.Compare(spec_code_name, code_name, true) == 0)
                    {
                        return pl;
                    }
                }
            }
            finally
            {
                ReleaseReaderLock();
            }
            return null;
        }
        /// <summary>
        /// extracts personnel by FIO
        /// </summary>
        /// <returns>personnel or null</returns>
        public PERSONNEL GetPersonByFIO(string lastname, string firstname, string fathername)
        {
            AcquireReaderLock();
            try
            {
                foreach (var pair in this.innerHashtable)
                {
                    if (string.Compare(lastname, pair.Value.LastName.Value, true) == 0
                        && string.Compare(firstname, pair.Value.FirstName.Value, true) == 0
                        && string.Compare(fathername, pair.Value.FatherName.Value, true) == 0)
                    {
                        return pair.Value;
                    }
                }
            }
            finally
            {
                ReleaseReaderLock();
            }
            return null;
        }

        /// <summary>
        /// A REMOTE_LPU supplies its own code. Any other object is cast to REMOTE_BRANCH and its
        /// LPU's code is used, and an object of another type throws InvalidCastException. Returns
        /// the live cached branch-to-group-to-links map for that LPU, or null when none was cached.
        /// </summary>
        public Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>> GetPersonnelRemoteLpu(BaseObject bo)
        {
            AcquireReaderLock();
            Dictionary<string, Dictionary<Guid, List<PERSONNEL_LPU>>> localLpuBrDSPL = null;
            try
            {
                string remoteLpuCode;
                if (bo is REMOTE_LPU)
                {
                    remoteLpuCode = ((REMOTE_LPU)bo).Code.Value;
                }
                else
                {
                    remoteLpuCode = ((REMOTE_BRANCH)bo).RemoteLpu.Code.Value;
                }
                this.LpuBrDSPL.TryGetValue(remoteLpuCode, out localLpuBrDSPL);
            }
            finally
            {
                ReleaseReaderLock();
            }
            return localLpuBrDSPL;
        }
    }
}
