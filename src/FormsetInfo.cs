/*
 * Translates between three spellings of a formset. The first is a name such as "CAIndividual": a
 * 2–3 character prefix plus a kind. The second is a hyphenated filing type such as
 * "CA-IIT-FILING". The third is a short code such as "ZCA" that follows a five-character prefix.
 * The static constructor parses formsetMapInput into two lookup maps, one per direction;
 * getOldFormset and getNewFormset read them, while the name/filing-type conversions work only by
 * regex and switch. tpsFormsetToEfeFilingType chains the two paths, and the maps are written only
 * during static initialization.
 */
using java.util;
using java.util.regex;
using String = java.lang.String;
using StringBuilder = java.lang.StringBuilder;

namespace com.intuit.cg.fs.common
{
    public class FormsetInfo
    {
        public const string US_INDIVIDUAL = "USIndividual";

        /// <summary>
        /// Filing-type counterpart of US_INDIVIDUAL: cidFormsetToEfeFilingType("USIndividual")
        /// turns prefix "US" into "IRS" and kind "Individual" into "IIT", which gives exactly this
        /// value.
        /// </summary>
        public const string IRS_IIT_FILING = "IRS-IIT-FILING";

        /// <summary>
        /// Keyed by the name on the left of each formsetMapInput entry and holding the code on the
        /// right. Only getOldFormset reads it.
        /// </summary>
        private static Map formsetMapNewToOld;

        /// <summary>
        /// Reverse of formsetMapNewToOld, keyed by code, plus four aliases put after the loop. Only
        /// getNewFormset reads it.
        /// </summary>
        private static Map formsetMapOldToNew;

        /// <summary>
        /// Requires the whole string to be a 2–3 word-character prefix (group 1) followed by one
        /// listed kind (group 2). The prefix is greedy, so "USDIndividual" splits into "USD" and
        /// "Individual". "MNOIndividual" splits into "MNO" and "Individual", because "OIndividual"
        /// is not an alternative. The kind must match in exact case.
        /// </summary>
        internal static Pattern cidFormsetPattern =
            Pattern.compile("(\\w{2,3})(Individual|Corporation|Scorporation|Fiduciary|Partnership|Exempt|Estate|Gift)");

        /// <summary>
        /// Three hyphen-separated parts: a 2–3 word-character agency, a kind, and a third part that
        /// may carry one more hyphenated segment. Since \w excludes "-", "CA-IIT-FILING" splits
        /// cleanly into "CA", "IIT" and "FILING".
        /// </summary>
        internal static Pattern efeFilingTypePattern = Pattern.compile("(\\w{2,3})-(\\w+)-(\\w+(?:-\\w+)?)");

        /// <summary>
        /// Each *_CID value is how a prefix or kind is spelled in a name, and the matching *_EFE
        /// value is how it is spelled in a filing type. The conversion methods use several of them
        /// as case labels or comparisons, so changing a value changes the mapping.
        /// </summary>
        private const string US_EFE = "IRS";

        private const string US_CID = "US";

        private const string YC_EFE = "NYC";

        private const string YC_CID = "YC";

        private const string NY_CID = "NY";

        private const string IND_EFE = "IIT";

        private const string IND_CID = "Individual";

        private const string PRP_EFE = "PROPTAX";

        private const string PRP_CID = "OIndividual";

        private const string COR_EFE = "CORP";

        private const string COR_CID = "Corporation";

        private const string SCO_EFE = "SCORP";

        private const string SCO_CID = "Scorporation";

        private const string PAR_EFE = "PARTNER";

        private const string PAR_CID = "Partnership";

        private const string FID_EFE = "FID";

        private const string FID_CID = "Fiduciary";

        private const string EXM_EFE = "EXEMPT";

        private const string EXM_CID = "Exempt";

        private const string EFE_FILING = "FILING";

        /// <summary>
        /// isIndependentState searches an upper-cased agency for this text.
        /// </summary>
        private const string EFE_EXTENSION = "EXTENSION";

        /// <summary>
        /// Lists the same five prefixes in both spellings, as name and as filing type, so
        /// isIndependentState accepts either. Lookup is exact and case-sensitive.
        /// </summary>
        private static Set indyStates = new HashSet(Arrays.asList(new string[]
                                                                  {
                                                                      "CAIndividual",
                                                                      "MEIndividual",
                                                                      "MAIndividual",
                                                                      "MNIndividual",
                                                                      "ILIndividual",
                                                                      "CA-IIT-FILING",
                                                                      "ME-IIT-FILING",
                                                                      "MA-IIT-FILING",
                                                                      "MN-IIT-FILING",
                                                                      "IL-IIT-FILING"
                                                                  }));

        /// <summary>
        /// Each entry is "name=code". The static constructor splits it at "=" and trims both sides.
        /// If a name or a code appears twice, the later put replaces the earlier one in that map.
        /// </summary>
        private static string[] formsetMapInput = new string[]
                                                  {
                                                      "ALIndividual=ZAL",
                                                      "ARIndividual=ZAR",
                                                      "AZIndividual=ZAZ",
                                                      "CAIndividual=ZCA",
                                                      "COIndividual=COI",
                                                      "CTIndividual=ZCT",
                                                      "DCIndividual=ZDC",
                                                      "DEIndividual=DEI",
                                                      "FLIndividual=ZFL",
                                                      "GAIndividual=ZGA",
                                                      "HIIndividual=ZHI",
                                                      "IAIndividual=IAI",
                                                      "IDIndividual=ZID",
                                                      "ILIndividual=ZIL",
                                                      "INIndividual=ZIN",
                                                      "KSIndividual=ZKS",
                                                      "KYIndividual=ZKY",
                                                      "LAIndividual=ZLA",
                                                      "MAIndividual=ZMA",
                                                      "MDIndividual=ZMD",
                                                      "MEIndividual=ZME",
                                                      "MIIndividual=ZMI",
                                                      "MNIndividual=ZMN",
                                                      "MOIndividual=MOI",
                                                      "MSIndividual=MSI",
                                                      "MTIndividual=ZMT",
                                                      "NCIndividual=ZNC",
                                                      "NDIndividual=ZND",
                                                      "NEIndividual=ZNE",
                                                      "NHIndividual=ZNH",
                                                      "NMIndividual=ZNM",
                                                      "NJIndividual=ZNJ",
                                                      "NYIndividual=ZNY",
                                                      "NCIndividual=ZNC",
                                                      "OHIndividual=OHI",
                                                      "OKIndividual=ZOK",
                                                      "ORIndividual=ZOR",
                                                      "PAIndividual=ZPA",
                                                      "RIIndividual=ZRI",
                                                      "SCIndividual=ZSC",
                                                      "TNIndividual=ZTN",
                                                      "EXIndividual=US4868",
                                                      "USIndividual=US1040PER",
                                                      "UTIndividual=ZUT",
                                                      "VAIndividual=ZVA",
                                                      "VTIndividual=ZVT",
                                                      "WIIndividual=ZWI",
                                                      "WVIndividual=ZWV",
                                                      "USDIndividual=USFDD",
                                                      "USCorporation=US1120",
                                                      "USEstate=US706",
                                                      "USExempt=US990",
                                                      "USFiduciary=US1041",
                                                      "USGift=US709",
                                                      "USPartnership=US1065",
                                                      "USScorporation=US1120S",
                                                      "YCCorporation=YCC3L",
                                                      "YCFiduciary=YCF",
                                                      "YCPartnership=NYCP204",
                                                      "YCScorporation=YCS",
                                                      "ALCorporation=ALCORP",
                                                      "ALFiduciary=ALF",
                                                      "ALOScorporation=ALO",
                                                      "ALPartnership=ALP",
                                                      "ALScorporation=ALSCORP",
                                                      "ARCorporation=ARC",
                                                      "ARPartnership=ARP",
                                                      "ARScorporation=ARS",
                                                      "AZCorporation=AZC",
                                                      "AZFiduciary=AZF",
                                                      "AZPartnership=AZP",
                                                      "AZScorporation=AZS",
                                                      "CACorporation=CA100",
                                                      "CAExempt=CAE",
                                                      "CAFiduciary=CA541",
                                                      "CALPartnership=CA568",
                                                      "CAPartnership=CA565",
                                                      "CAScorporation=CA100S",
                                                      "COCorporation=COC112",
                                                      "COFiduciary=COF",
                                                      "COPartnership=COP",
                                                      "COScorporation=FCOS",
                                                      "CTCorporation=CT1120",
                                                      "CTFiduciary=CTF",
                                                      "CTPartnership=CT1065",
                                                      "CTScorporation=CT1120S",
                                                      "DCCorporation=DCC",
                                                      "DCPartnership=DCP",
                                                      "DECorporation=DEC",
                                                      "DEFiduciary=DEF",
                                                      "DEPartnership=DEP",
                                                      "DEScorporation=DES",
                                                      "FLCorporation=FL1120",
                                                      "FLFiduciary=DR601C",
                                                      "FLPartnership=FL1065",
                                                      "GACorporation=GA600",
                                                      "GAFiduciary=GAF",
                                                      "GAPartnership=GA700",
                                                      "GAScorporation=GA600S",
                                                      "HICorporation=HIC",
                                                      "HIPartnership=HIP",
                                                      "HIScorporation=HIS",
                                                      "IACorporation=IAC",
                                                      "IAFiduciary=IAF",
                                                      "IAPartnership=IAP",
                                                      "IAScorporation=IAS",
                                                      "IDCorporation=IDC",
                                                      "IDPartnership=IDP",
                                                      "IDScorporation=IDS",
                                                      "ILCorporation=ILC1120",
                                                      "ILFiduciary=IL1041",
                                                      "ILPartnership=ILP1065",
                                                      "ILScorporation=IL1120S",
                                                      "INCorporation=INC",
                                                      "INFiduciary=INF",
                                                      "INPartnership=INP",
                                                      "INScorporation=INS",
                                                      "KSCorporation=KS120",
                                                      "KSFiduciary=KSF",
                                                      "KSPartnership=KSP",
                                                      "KSScorporation=KS120S",
                                                      "KYCorporation=KY720",
                                                      "KYFiduciary=KYF",
                                                      "KYPartnership=KYP",
                                                      "KYScorporation=KYS",
                                                      "LACorporation=LA620",
                                                      "LAFiduciary=LAF",
                                                      "LAPartnership=LAP1065",
                                                      "MACorporation=MA355A",
                                                      "MAFiduciary=MAF",
                                                      "MAPartnership=MAP",
                                                      "MAScorporation=MAS",
                                                      "MDCorporation=MD500",
                                                      "MDFiduciary=MDF",
                                                      "MDPartnership=MDP",
                                                      "MDScorporation=MDS",
                                                      "MECorporation=MEC",
                                                      "MEFiduciary=MEF",
                                                      "MEPartnership=MEP",
                                                      "MEScorporation=MES",
                                                      "MIFiduciary=MIF",
                                                      "MIOCorporation=MISBT",
                                                      "MNCorporation=MNC",
                                                      "MNFiduciary=MNF",
                                                      "MNPartnership=MNP",
                                                      "MNOIndividual=MNO",
                                                      "MNScorporation=MNS",
                                                      "MOCorporation=MO1120",
                                                      "MOFiduciary=MOF",
                                                      "MOPartnership=MOP",
                                                      "MOScorporation=MO1120S",
                                                      "MSCorporation=MSC",
                                                      "MSPartnership=MSP",
                                                      "MSScorporation=MSS",
                                                      "MTCorporation=MTC",
                                                      "MTPartnership=MTP",
                                                      "MTScorporation=MTS",
                                                      "NCCorporation=NCC",
                                                      "NCFiduciary=NCF",
                                                      "NCPartnership=NCP",
                                                      "NCScorporation=NCS",
                                                      "NDCorporation=NDC",
                                                      "NDPartnership=NDP",
                                                      "NDScorporation=NDS",
                                                      "NECorporation=NEC",
                                                      "NEFiduciary=NEF",
                                                      "NEPartnership=NEP",
                                                      "NEScorporation=NES",
                                                      "NHCorporation=NHC",
                                                      "NHPartnership=NHP",
                                                      "NJOPartnership=NJO",
                                                      "NJCorporation=NJCORP",
                                                      "NJFiduciary=NJF",
                                                      "NJPartnership=NJPART",
                                                      "NJScorporation=NJSCORP",
                                                      "NMCorporation=NMC",
                                                      "NMPartnership=NMP",
                                                      "NMScorporation=NMS",
                                                      "NYCorporation=NYCT3",
                                                      "NYFiduciary=NYF",
                                                      "NYPartnership=NYP",
                                                      "NYScorporation=NYS",
                                                      "OHFiduciary=OHF",
                                                      "OHScorporation=OH1120S",
                                                      "OKCorporation=OKC",
                                                      "OKFiduciary=OKF",
                                                      "OKPartnership=OKP",
                                                      "OKScorporation=OKS",
                                                      "ORCorporation=ORC",
                                                      "ORFiduciary=ORF",
                                                      "ORPartnership=ORP",
                                                      "ORScorporation=ORS",
                                                      "FBAIndividual=FBA",
                                                      "PACorporation=PA101",
                                                      "PAFiduciary=PAF",
                                                      "PAPartnership=PA65",
                                                      "PAScorporation=PA20S",
                                                      "RICorporation=RIC",
                                                      "RIFiduciary=RIF",
                                                      "RIPartnership=RIP",
                                                      "RIScorporation=RIS",
                                                      "SCCorporation=SC1120",
                                                      "SCPartnership=SCP",
                                                      "SCScorporation=SCS",
                                                      "TNCorporation=TNO",
                                                      "TNFiduciary=TNF",
                                                      "TXCorporation=TXC",
                                                      "UTCorporation=UTC",
                                                      "UTPartnership=UTP",
                                                      "UTScorporation=UTS",
                                                      "VACorporation=VAC",
                                                      "VAFiduciary=VAF",
                                                      "VAPartnership=VAP",
                                                      "VAScorporation=VAS500S",
                                                      "VTCorporation=VTC",
                                                      "VTFiduciary=VTF",
                                                      "VTPartnership=VTP",
                                                      "VTScorporation=VTS",
                                                      "WIFiduciary=WIF",
                                                      "WIOCorporation=WIO",
                                                      "WIPartnership=WIP",
                                                      "WIScorporation=WIS"
                                                  };

        /// <summary>
        /// Runs once before any static member is used. C# runs the static field initializers first,
        /// so formsetMapInput is already set when the loop reads it.
        /// </summary>
        static FormsetInfo()
        {
            formsetMapNewToOld = new HashMap();
            formsetMapOldToNew = new HashMap();
            string[] array = formsetMapInput;
            for (int i = 0; i < array.Length; i++)
            {
                string text = array[i];
                // Every entry holds exactly one "=", so both nextToken calls below find a token.
                StringTokenizer stringTokenizer = new StringTokenizer(text, "=");
                string newFormset = String.instancehelper_trim(stringTokenizer.nextToken());
                string oldFormset = String.instancehelper_trim(stringTokenizer.nextToken());
                // The same pair goes into both maps, keeping name-to-code and code-to-name lookups
                // consistent for every listed entry.
                formsetMapNewToOld.put(newFormset, oldFormset);
                formsetMapOldToNew.put(oldFormset, newFormset);
            }
            // These four codes resolve to a name, but no name maps back to them in
            // formsetMapNewToOld. getOldFormset produces US1040PRO only through its pro flag.
            formsetMapOldToNew.put("US1040PRO", "USIndividual");
            formsetMapOldToNew.put("ORD", "ORIndividual");
            formsetMapOldToNew.put("NDD", "NDIndividual");
            formsetMapOldToNew.put("VAD", "VAIndividual");
        }

        /// <summary>
        /// Returns the shared compiled pattern; efeFilingTypeToCidFormsetNullable reuses its source
        /// text through toString.
        /// </summary>
        public static Pattern CID_FORMSET_PATTERN
        {
            get
            {
                return cidFormsetPattern;
            }
        }

        public static Pattern EFE_FILING_TYPE
        {
            get
            {
                return efeFilingTypePattern;
            }
        }

        /// <summary>
        /// Converts a prefixed code to a name with getNewFormset, then converts the name to a
        /// filing type. For "S", four characters, then "ZCA", it yields "CAIndividual" and then
        /// "CA-IIT-FILING". Input with an unknown code passes through getNewFormset unchanged and
        /// is returned as is, unless it already matches the name pattern.
        /// </summary>
        public static string tpsFormsetToEfeFilingType(string tpsFormset, bool isExtension)
        {
            string newFormset = getNewFormset(tpsFormset);
            // getNewFormset returns null only for null input, so a null is handed straight back.
            if (newFormset == null)
            {
                return tpsFormset;
            }
            return cidFormsetToEfeFilingType(newFormset, isExtension);
        }

        /// <summary>
        /// Drops the first five characters and looks the rest up as a code. For "SxxxxZMN" it reads
        /// "ZMN" and returns "MNIndividual". Input that is null, five characters or shorter, or
        /// carries an unknown code is returned unchanged.
        /// </summary>
        public static string getNewFormset(string oldFormset)
        {
            // Five matches the prefix getOldFormset writes: "S" plus a four-character year.
            string code = (oldFormset == null || String.instancehelper_length(oldFormset) <= 5) ? null :
                                                                                                          String.instancehelper_substring
                                                                                                                  (oldFormset, 5);
            // A null code finds no entry because no null key is ever put, so the input falls
            // through unchanged.
            string newFormset = (string) formsetMapOldToNew.get(code);
            if (newFormset == null)
            {
                return oldFormset;
            }
            return newFormset;
        }

        /// <summary>
        /// Builds "AGENCY-KIND-FILINGKIND" from a name, and returns anything not matching
        /// CID_FORMSET_PATTERN unchanged. For example, "YCCorporation" with isExtension true gives
        /// agency "NYC", kind "CORP" and the result "NYC-CORP-EXTENSION".
        /// </summary>
        public static string cidFormsetToEfeFilingType(string formset, bool isExtension)
        {
            Matcher matcher = FormsetInfo.CID_FORMSET_PATTERN.matcher(formset);
            if (!matcher.matches())
            {
                return formset;
            }
            // The third segment depends only on isExtension, except for the "EX" prefix handled
            // below.
            string filingKind = isExtension ? "EXTENSION" : "FILING";
            // \w also accepts lower case, so the prefix is upper-cased here: "caIndividual" gives
            // agency "CA".
            string agency = String.instancehelper_toUpperCase(matcher.group(1));
            // Because the prefix is greedy, "USDIndividual" yields "USD", so both spellings are
            // sent to "IRS".
            if (String.instancehelper_equals(agency, "US") || String.instancehelper_equals(agency, "USD"))
            {
                agency = "IRS";
            }
            // "YC", New York City, becomes its agency "NYC".
            if (String.instancehelper_equals(agency, YC_CID))
            {
                agency = YC_EFE;
            }
            // "EXIndividual" always becomes "IRS-IIT-EXTENSION", whatever isExtension is.
            if (String.instancehelper_equals(agency, "EX"))
            {
                agency = "IRS";
                filingKind = "EXTENSION";
            }
            // Individual, Estate and Gift all reach the default branch and become "IIT".
            string cidKind = matcher.group(2);
            string efeKind;
            switch (cidKind)
            {
                case COR_CID:
                    {
                        efeKind = "CORP";
                        break;
                    }
                case SCO_CID:
                    {
                        efeKind = "SCORP";
                        break;
                    }
                case PAR_CID:
                    {
                        efeKind = "PARTNER";
                        break;
                    }
                case FID_CID:
                    {
                        efeKind = "FID";
                        break;
                    }
                case EXM_CID:
                    {
                        efeKind = "EXEMPT";
                        break;
                    }
                default:
                    {
                        efeKind = "IIT";
                        break;
                    }
            }
            // Agency and kind are already upper case at this point; for example, "ARScorporation"
            // comes out as "AR-SCORP-FILING".
            return String.instancehelper_toUpperCase(new StringBuilder().append(agency).append("-").append(efeKind).append("-").append(filingKind)
                                       .toString());
        }

        /// <summary>
        /// Reverse of cidFormsetToEfeFilingType, with the third part dropped. The input is
        /// upper-cased before matching, so case is ignored, and "irs-fid-extension" gives
        /// "USFiduciary". Input that does not match, or whose kind is not listed, comes back
        /// unchanged in its original case.
        /// </summary>
        public static string efeFilingTypeToCidFormset(string filingType, bool isDeployDir)
        {
            Matcher matcher = FormsetInfo.EFE_FILING_TYPE.matcher(String.instancehelper_toUpperCase(filingType));
            if (!matcher.matches())
            {
                return filingType;
            }
            // Agencies other than IRS and NYC keep their text, so "CA" stays "CA".
            string prefix = matcher.group(1);
            if (String.instancehelper_equals(prefix, "IRS"))
            {
                prefix = "US";
            }
            else if (String.instancehelper_equals(prefix, "NYC"))
            {
                // With isDeployDir set, "NYC-CORP-FILING" gives "NYCorporation" instead of
                // "YCCorporation".
                prefix = (isDeployDir ? "NY" : "YC");
            }
            string efeKind = matcher.group(2);
            string cidKind;
            switch (efeKind)
            {
                case COR_EFE:
                    {
                        cidKind = "Corporation";
                        break;
                    }
                case SCO_EFE:
                    {
                        cidKind = "Scorporation";
                        break;
                    }
                case PAR_EFE:
                    {
                        cidKind = "Partnership";
                        break;
                    }
                case FID_EFE:
                    {
                        cidKind = "Fiduciary";
                        break;
                    }
                case EXM_EFE:
                    {
                        cidKind = "Exempt";
                        break;
                    }
                case PRP_EFE:
                    {
                        // PROPTAX normally yields kind "OIndividual", so "MN-PROPTAX-FILING" gives
                        // "MNOIndividual". With isDeployDir set, it gives the plain
                        // "MNIndividual".
                        cidKind = (isDeployDir ? "Individual" : "OIndividual");
                        break;
                    }
                case IND_EFE:
                    {
                        cidKind = "Individual";
                        break;
                    }
                // Unlisted kinds return the caller's original string, not the upper-cased copy.
                default:
                    {
                        return filingType;
                    }
            }
            return new StringBuilder().append(prefix).append(cidKind)
                                      .toString();
        }

        public FormsetInfo()
        {
        }

        /// <summary>
        /// Returns true when the upper-cased agency contains "EXTENSION", as "ca-iit-extension"
        /// does. It also returns true when the exact string is in indyStates, such as
        /// "CA-IIT-FILING" or "CAIndividual". "ca-iit-filing" gives false, because the set lookup
        /// is case-sensitive.
        /// </summary>
        public static bool isIndependentState(string agency)
        {
            return String.instancehelper_contains(String.instancehelper_toUpperCase(agency), EFE_EXTENSION) || indyStates.contains(agency);
        }

        /// <summary>
        /// Builds "S", then year, then the code for a name. "CAIndividual" gives a string ending in
        /// "ZCA". getNewFormset can reverse this only when year is four characters long, so that
        /// the prefix is five. Unknown names, including null, come back unchanged without the
        /// prefix.
        /// </summary>
        public static string getOldFormset(string newFormset, string year, bool pro)
        {
            string text = (string) formsetMapNewToOld.get(newFormset);
            // With pro set, "USIndividual" uses "US1040PRO" instead of its mapped code
            // "US1040PER". The reverse map resolves both codes to "USIndividual".
            if (newFormset != null && String.instancehelper_equals(newFormset, "USIndividual") && pro)
            {
                text = "US1040PRO";
            }
            if (text == null)
            {
                return newFormset;
            }
            return new StringBuilder().append("S").append(year).append(text)
                                      .toString();
        }

        /// <summary>
        /// Always treats the filing as a regular filing, not an extension.
        /// </summary>
        public static string tpsFormsetToEfeFilingType(string tpsFormset)
        {
            return tpsFormsetToEfeFilingType(tpsFormset, false);
        }

        /// <summary>
        /// Always produces the FILING form, except for the "EX" prefix.
        /// </summary>
        public static string cidFormsetToEfeFilingType(string formset)
        {
            return cidFormsetToEfeFilingType(formset, false);
        }

        /// <summary>
        /// With isDeployDir false, the NYC agency becomes "YC" and PROPTAX becomes "OIndividual".
        /// </summary>
        public static string efeFilingTypeToCidFormset(string filingType)
        {
            return efeFilingTypeToCidFormset(filingType, false);
        }

        /// <summary>
        /// Works like efeFilingTypeToCidFormset, but returns null instead of passing unusable input
        /// through. The input must match the filing-type regex, and the result must match the name
        /// regex.
        /// </summary>
        public static string efeFilingTypeToCidFormsetNullable(string filingType, bool isDeployDir)
        {
            // String.matches needs the whole input to match the pattern's source text, the same
            // test matcher.matches applies.
            if (!String.instancehelper_matches(filingType, FormsetInfo.EFE_FILING_TYPE.toString()))
            {
                return null;
            }
            string text = efeFilingTypeToCidFormset(filingType, isDeployDir);
            // An unknown kind such as "CA-XYZ-FILING" comes back unchanged from the call above and
            // fails here, giving null.
            if (!String.instancehelper_matches(text, FormsetInfo.CID_FORMSET_PATTERN.toString()))
            {
                return null;
            }
            return text;
        }
    }
}
