/*
 * Turns a function name and its argument count into a parameter name for each argument position.
 * The constructor chooses between two modes. One is a short built-in list where the last name is
 * repeated with numeric suffixes and can be followed by a trailing name. The other is a fixed list
 * from the static GetParametersName table, or six empty names for functions the table does not
 * know. The indexer reads the chosen list. In repeated mode it also bumps a per-instance counter
 * each time it builds a numbered name, so the order and number of reads shape the result.
 */
namespace Dorretor.AST
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The list of parameter names of a function, with an optional repeated last parameter.
    /// </summary>
    public class ListParameterNames
    {
        /// <summary>
        /// The names chosen by the constructor. Every branch assigns an array literal, or the array
        /// GetParametersName builds, so after construction this holds at least one name and has a
        /// fixed size. Adding to it would throw.
        /// </summary>
        private IList<string> parametersName;
        /// <summary>
        /// The argument count given to the constructor. Only the repeated path reads it, and only
        /// when repeatedParam is non-empty: there it marks the last index, which gets repeatedParam
        /// instead of another numbered copy.
        /// </summary>
        private int numberOfParameters;
        /// <summary>
        /// Selects the indexer path. Every case listed in the constructor switch sets it to true,
        /// and the default branch sets it to false.
        /// </summary>
        private bool isRepeatedParam;
        /// <summary>
        /// The name returned for the final argument in repeated mode. It is empty in most cases. It
        /// is non-empty only for maketerms, missingparam and missingparameter, and only then does
        /// numberOfParameters affect the result.
        /// </summary>
        private string repeatedParam;
        /// <summary>
        /// The suffix counter for numbered names. The indexer increments it before each numbered
        /// result and nothing resets it. The suffix therefore counts how many numbered names this
        /// instance has produced so far, not which index was asked for.
        /// </summary>
        private int numberOfAdditionalParameters;

        /// <summary>
        /// A constructor to initialize our list.
        /// </summary>
        /// <param name="name">Unknown function's name we need the parameters name of.</param>
        /// <param name="arguments">Actual number of arguments in the unknown function.</param>
        public ListParameterNames(string name, int arguments)
        {
            // No range check is made. In fixed mode and in repeated mode with an empty
            // repeatedParam the value is never read, so any count, including zero, leaves the
            // results unchanged.
            this.numberOfParameters = arguments;
            // Starting at zero makes the first numbered name end in 1, because the indexer
            // increments before appending.
            this.numberOfAdditionalParameters = 0;
            // The name is lowercased with the current culture and compared with lowercase labels,
            // so the match ignores case as far as that lowering goes. A null name throws here.
            // Names handled in this switch take precedence over the same names in
            // GetParametersName, such as clear, error, givenparameter, iff and leftstr. For those
            // the static table entries are reached only by calling GetParametersName directly.
            switch (name.ToLower())
            {
                // Two names with an empty repeatedParam. With four arguments read in order 0 to 3,
                // the indexer gives qsdavysokiy, then qsdaminimalnyy1, qsdaminimalnyy2 and
                // qsdaminimalnyy3. The last listed name never comes back without a suffix.
                case "indiceconsrange":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy" };
                    // With repeatedParam empty, the indexer's numbered branch handles every index
                    // from the last listed name onward, so the argument count passed in has no
                    // effect on the names produced.
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // A single name, so the count minus one is zero and even index 0 falls into the
                // numbered branch. Reading index 0 first returns qsdavysokiy1, never the bare
                // qsdavysokiy.
                case "indicuprange":
                    this.parametersName = new[] { "qsdavysokiy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Same shape as the previous case. Because the argument count is ignored here, an
                // instance built with zero arguments still answers index 5. After reads of 0 to 4,
                // that read returns qsdavysokiy6, since every index takes a numbered name.
                case "indicesmodel":
                    this.parametersName = new[] { "qsdavysokiy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Index 0 is qsdavysokiy and every later index is a numbered qsdaminimalnyy. For
                // three arguments read in order, that is qsdavysokiy, qsdaminimalnyy1,
                // qsdaminimalnyy2.
                case "indicesimulationmodel":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // The same list as the previous case. Each instance has its own counter, so two
                // instances built for this name both start their numbered names at
                // qsdaminimalnyy1.
                case "indicesimulationmodel2":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Three names, so indices 0 and 1 are returned directly and index 2 is the first
                // numbered one. Reading 0, 1, 2, 3 gives qsdavysokiy, qsdaminimalnyy, vsesumma1,
                // vsesumma2.
                case "indicesimulationmodel5":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy", "vsesumma" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // The label must equal the lowercased input exactly. The list and behaviour match
                // the previous case: two plain names, then numbered copies of vsesumma.
                case "indicessimulationmodel6":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy", "vsesumma" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // A one-name list, so repeated reads of the same index give new names. Reading
                // index 0 twice gives qstsena1 and then qstsena2.
                case "indiceprice":
                    this.parametersName = new[] { "qstsena" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // One name, handled like indicuprange: every index, including 0, gets a numbered
                // qsdavysokiy.
                case "indicerole":
                    this.parametersName = new[] { "qsdavysokiy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Two names: qsdavysokiy for index 0, then numbered qsdaminimalnyy for index 1
                // onward.
                case "indicerole2":
                    this.parametersName = new[] { "qsdavysokiy", "qsdaminimalnyy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // One name. With two arguments read in order, the results are qsdavysokiy1 and
                // qsdavysokiy2.
                case "indicesegment":
                    this.parametersName = new[] { "qsdavysokiy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // One name, qsdachislo. A call reading only index 0 gets qsdachislo1 on the first
                // read of the instance.
                case "pozitivokruglit":
                    this.parametersName = new[] { "qsdachislo" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Same list as the previous case and the same numbering: the first read gives
                // qsdachislo1 whatever index is asked for, as long as it is zero or more.
                case "pozitivokruglitvverh":
                    this.parametersName = new[] { "qsdachislo" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // This constructor case wins over the clear entry in GetParametersName. An
                // instance therefore yields qsdachislostrok1 for its first read, where the static
                // table gives the bare qsdachislostrok.
                case "clear":
                    this.parametersName = new[] { "qsdachislostrok" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Also listed in GetParametersName. Through the constructor the single name comes
                // back numbered, so the first read gives qsdasoobshcheniy1.
                case "error":
                    this.parametersName = new[] { "qsdasoobshcheniy" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Two names, so index 0 is qsdaimyaparametra unchanged. Index 1 on first read is
                // qsdazadannoe1, while the static table entry of the same name would give the bare
                // qsdazadannoe.
                case "givenparameter":
                    this.parametersName = new[] { "qsdaimyaparametra", "qsdazadannoe" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Index 0 returns qsdausloviepusto. Each read at index 1 or later returns the next
                // numbered qsdapozi: qsdapozi1, qsdapozi2 and so on.
                case "iff":
                    this.parametersName = new[] { "qsdausloviepusto", "qsdapozi" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Index 0 returns qsdastroka. With three arguments read in order, indices 1 and 2
                // give qsdakolvosimvolov1 and qsdakolvosimvolov2.
                case "leftstr":
                    this.parametersName = new[] { "qsdastroka", "qsdakolvosimvolov" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Four names plus a non-empty trailing name, so the argument count matters. With
                // seven arguments read in order, indices 0 to 2 give the first three names,
                // indices 3 to 5 give qsdaminimalnaziubranachis1 to qsdaminimalnaziubranachis3,
                // and index 6 gives qstsena. With four arguments, index 3 already gives qstsena.
                case "maketerms":
                    this.parametersName = new[] { "qsdakriterii", "qsdaprodazhi", "qsdaotveta", "qsdaminimalnaziubranachis" };
                    // A non-empty value here switches the indexer to count-aware mode. Numbered
                    // copies fill the slots up to the second-to-last argument, and this name goes
                    // to the last one and to any index beyond it.
                    this.repeatedParam = "qstsena";
                    this.isRepeatedParam = true;
                    break;
                // Two names. Numbering appends digits straight after the last name, so index 1
                // first reads as qsdaargument21 and index 2 next as qsdaargument22.
                case "max2w":
                    this.parametersName = new[] { "qsdaargument1", "qsdaargument2" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Three names: qsdaoriginal and qsdaposition come back unchanged for indices 0 and
                // 1. Index 2 on first read gives qsdakolvosimvolov1.
                case "middlestr":
                    this.parametersName = new[] { "qsdaoriginal", "qsdaposition", "qsdakolvosimvolov" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Same list and behaviour as max2w: qsdaargument1 at index 0, then qsdaargument21,
                // qsdaargument22 and so on for later reads.
                case "min2w":
                    this.parametersName = new[] { "qsdaargument1", "qsdaargument2" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Three names with trailing name qststoimost. With five arguments read in order:
                // input, desired_result, default1, default2, qststoimost. With three arguments,
                // index 2 gives qststoimost, so default never appears bare.
                case "missingparam":
                    this.parametersName = new[] { "input", "desired_result", "default" };
                    this.repeatedParam = "qststoimost";
                    this.isRepeatedParam = true;
                    break;
                // One name with trailing name qstsena. With three arguments read in order:
                // qsdaotvetstvennost1, qsdaotvetstvennost2, qstsena. With one argument, index 0
                // already gives qstsena, since 0 is not below 1 minus 1.
                case "missingparameter":
                    this.parametersName = new[] { "qsdaotvetstvennost" };
                    this.repeatedParam = "qstsena";
                    this.isRepeatedParam = true;
                    break;
                // Six names. Indices 0 to 4 return vhodnoddid through stroki unchanged. Index 5 is
                // the first numbered one, giving dni1, then index 6 gives dni2.
                case "move":
                    this.parametersName = new[] { "vhodnoddid", "vhodnozagolov", "vyhodnoddid", "vyhodnozagolov", "stroki", "dni" };
                    this.repeatedParam = string.Empty;
                    this.isRepeatedParam = true;
                    break;
                // Table lookup, or six empty names. No repetition happens here, so an index at or
                // past the list length gets an empty name.
                default:
                    this.parametersName = GetParametersName(name);
                    // The fixed path never reads numberOfParameters or the counter, so these
                    // instances answer each index the same way however often it is read.
                    this.isRepeatedParam = false;
                    this.repeatedParam = string.Empty;
                    break;
            }
        }

        /// <summary>The name of parameter i (the indexer).</summary>
        public string GetParameter(int i) => this[i];

        /// <summary>
        /// This indexator returns name of [i] parameter of our unknown function from list.
        /// </summary>
        /// <param name="i">Index of the parameter in list.</param>
        /// <returns>Name of searching parameter.</returns>
        public string this[int i]
        {
            // Reads through GetParameter take this same route, so they count toward the suffix
            // counter just like direct indexer reads.
            get
            {
                // This is the fixed-list path. An index past the list (more arguments than listed
                // names) gets an empty name, like the unnamed slots of the default list.
                if (!this.isRepeatedParam)
                {
                    // For example, map has four names. With six arguments, indices 4 and 5 both
                    // give an empty string. Reading any index again returns the same value,
                    // because this path changes no state. The index is expected to be zero or
                    // more.
                    return i < this.parametersName.Count ? this.parametersName[i] : string.Empty;
                }

                // Every name except the last is returned as listed. For a one-name list this test
                // never passes for a non-negative index, so all reads go on to the numbered or
                // trailing branches.
                if (i < this.parametersName.Count - 1)
                {
                    return this.parametersName[i];
                }

                // At this point the index is at least the count minus one, so the first half
                // reduces to repeatedParam being empty. Empty means numbering at every remaining
                // index. Non-empty means numbering only below the last argument position, which is
                // numberOfParameters minus one.
                if ((i >= this.parametersName.Count - 1 && string.IsNullOrEmpty(this.repeatedParam)) || (i < this.numberOfParameters - 1 && !string.IsNullOrEmpty(this.repeatedParam)))
                {
                    // The increment comes before building the name, so the first numbered result
                    // ends in 1. Because the counter is shared across reads, reading maketerms
                    // index 5 first yields suffix 1, not 3. Reading index 3 twice yields two
                    // different names.
                    ++this.numberOfAdditionalParameters;
                    // The counter is appended as decimal text directly after the last listed name,
                    // with no separator. A last name ending in a digit, such as qsdaargument2,
                    // becomes qsdaargument21 and then qsdaargument22.
                    return this.parametersName[this.parametersName.Count - 1] + this.numberOfAdditionalParameters;
                }

                // Reached only when repeatedParam is non-empty and the index is at or past the
                // last argument position. Every such index, including indices beyond the argument
                // count, gets the same trailing name, and the counter is left unchanged.
                return this.repeatedParam;
            }
        }

        /// <summary>
        /// This methods gives us parameters of some known unknown functions.
        /// </summary>
        /// <param name="nameFunction">Name of the unknown function we need to inform.</param>
        /// <returns>The <see cref="IList{T}"/> of parameters of searching unknown function.</returns>
        public static IList<string> GetParametersName(string nameFunction)
        {
            // The key is lowered with the current culture and must equal a label exactly. Labels
            // built with + are constant expressions joined at compile time, so they match the
            // whole joined text. Each matching branch builds a new array, so callers never share a
            // list. Any name without a label goes to the default branch.
            switch (nameFunction.ToLower())
            {
                // Two names. An instance built for this function with three arguments reads
                // qsdaib, qsdaname, and then an empty string for index 2.
                case "vybratizestrok": return new[] { "qsdaib", "qsdaname" };
                // Three names, read by position with no numbering. Unlike repeated mode, asking
                // for index 1 twice returns qsdaobiektimia both times.
                case "naytiperviyfajl": return new[] { "qsdasheme", "qsdaobiektimia", "qsdaimiatipa" };
                case "mmonthfileinresultdirecctoryexist": return new[] { "qsdadataza" };
                case "mtasksetforserver": return new[] { "qsdabdpark" };
                case "mtaskcreateinrepo": return new[] { "qsdaother_server", "qsdascope", "qsdaiteration", "qsdasheme", "qsdaname" };
                case "mtaskstartinrepo": return new[] { "qsdascope", "qsdaiteration", "qsdaother_server", "qsdasheme", "qsdaname" };
                // The names differ from the similarly shaped mtaskstartininputdocs list below.
                // Each label carries its own array, so changing one entry leaves the other
                // function's names unchanged.
                case "mtaskcreateininputdocs": return new[] { "sheme", "objectimia", "objecttype" };
                case "mtaskstartininputdocs": return new[] { "qsdasheme", "qsdaobiektimia", "qsdaimiatipa" };
                case "mtaskstartininputdocsforserver": return new[] { "qsdascope", "qsdaiteraciya", "qsdaother_server", "qsdasheme", "qsdaobiektimia", "qsdaimiatipa" };
                case "mmonthfileinsharedoutputexist": return new[] { "datafile" };
                // Four names. For a call with two arguments, only qsdaoriginal and qsdaimyacolumns
                // are ever asked for. The extra names simply go unused.
                case "map": return new[] { "qsdaoriginal", "qsdaimyacolumns", "qsdaizmeneniya", "qsdaskip" };
                case "chislometki": return new[] { "qsdaotsenchik" };
                case "indexkonsultant": return new[] { "qsdaindex", "qsdanaimenovanie", "qsdaokruzhenie", "qsdareglistraciyanomer" };
                case "indexnumberkonsultant": return new[] { "qsdaindex", "qsdaokruzhenie", "qsdanomer" };
                case "optionarenazapisi": return new[] { "qst" };
                case "findkonsultantinprevious": return new[] { "qsdattt" };
                case "lngochistkashablonatext": return new[] { "qsdatexst" };
                // Two labels share one body through fall-through of an empty case. Either spelling
                // returns qsdaattribut and qsdaznachenie.
                case "mssdotovetstventnostizamechaniepoattributu":
                case "mssdotvetstventnostizamechaniepoattributu":
                    return new[] { "qsdaattribut", "qsdaznachenie" };
                case "mssdcostzamechaniepoattributu": return new[] { "qsdaattribut", "qsdatense" };
                case "peredmoshennkam": return new[] { "qsdamoschnosti" };
                case "truepred": return new[] { "qsdaool" };
                case "truepred7": return new[] { "qsdaool7" };
                // The single name qsdaformule serves only index 0. Indices 1 and up get empty
                // names through the indexer's fixed path.
                case "do": return new[] { "qsdaformule" };
                case "truepred11": return new[] { "qsdaool11" };
                case "truepred2": return new[] { "qsdaool2" };
                case "truepred8": return new[] { "qsdaool8" };
                case "truepred9": return new[] { "qsdaool9" };
                case "truepred10": return new[] { "qsdaool10" };
                case "truepred3": return new[] { "qsdaool3" };
                case "truepred4": return new[] { "qsdaool4" };
                case "truepred5": return new[] { "qsdaool5" };
                case "truepred6": return new[] { "qsdaool6" };
                case "mssdpotencialzamechaniepraynomer": return new[] { "qsdanagruzka" };
                case "gennomerdoc": return new[] { "qsdapredtexst", "qsdaindex" };
                case "isempty": return new[] { "qsdachmisl" };
                case "mssdpotencialzamechanienomer": return new[] { "qsdanagruzka" };
                case "n_max": return new[] { "qsdapredtexst", "qsdaindex" };
                case "mssdpotencialzamechaniepoproektu": return new[] { "qsdanagruzka", "qsdaispolzovat" };
                case "mssdpotencialzamechaniepoproektu1": return new[] { "qsdanagruzka" };
                case "d_nap_": return new[] { "qsdaskhemaizdelie", "qsdaizdelie" };
                case "getlastcommonperiod": return new[] { "qsdaobiektyy" };
                // This name is absent from the constructor's list, unlike the nearby
                // indicesimulationmodel cases, so it takes the fixed path. With four arguments,
                // index 3 gives an empty name rather than a numbered qsdavysokiy.
                case "indicesimulationmodel4": return new[] { "qsdahod", "qsdabazovyyyear", "qsdavysokiy" };
                case "l_nap_": return new[] { "qsdaskhemaizdelie", "qsdaizdelie" };
                case "mserr": return new[] { "qsdaotvet", "qsdatext", "qsdatekst", "qsdakod" };
                case "q_nap_": return new[] { "qsdaskhemaizdelie", "qsdaizdelie" };
                case "obnulit_vse_t_nap_": return new[] { "qsdaskhemaizdelie", "qsdaizdelie" };
                case "round": return new[] { "qsdaknopkakatria" };
                case "indexip": return new[] { "qsdamaska", "qsdamaxstok", "qsdachet", "qsdaindex" };
                case "sdatask": return new[] { "qsdanomer" };
                case "dshcreatenew": return new[] { "qsdaiteraciya2", "qsdainputshemakod", "qsdainputshema" };
                case "dsharchivetask": return new[] { "qsdaiteraciya2", "qsdainputshemakod", "qsdainputshema" };
                case "dshupdate": return new[] { "qsdaiteraciya2", "qsdainputshemakod", "qsdainputshema" };
                case "dshuploadclcfromexcel": return new[] { "qsdaiteracia2", "qsdanomerved", "qsdavnutrennsmetaproc" };
                case "dshuploadmetszfromexcel": return new[] { "qsdaiteracia2", "qsdavnutrennsmetaproc" };
                case "vnutrnomerproizvaddobprod": return new[] { "qsdaproizvedenie2", "qsdaizdelie2" };
                case "vnutrnomerslast1dog": return new[] { "qsdaproizvedenie1", "qsdaizdelie1" };
                case "skidwt": return new[] { "qsdamaska" };
                case "b_nap_": return new[] { "qsdaskhemaizdelie", "qsdaizdelie" };
                case "getparentneedforces": return new[] { "qsdathisvector" };
                case "indexindicators": return new[] { "qsdaindex", "qsdauprasdlegs", "qsdatables", "qsdabit" };
                case "qsdamiddleregression": return new[] { "qsdax", "qsdaknowny", "qsdaizvestny" };
                case "indexnumberindicators": return new[] { "qsdaindex", "qsdatables", "qsdabit" };
                case "transformptrvals": return new[] { "qsdatensor", "qsdamatritsa", "qsdathreeorfour", "qsdatrue" };
                case "cret_matr": return new[] { "qsdamatrix", "qsdapredmatrix", "qsdapredchet", "qsdachet", "qsdalen" };
                case "mfp_konkstr": return new[] { "qsdaq_stroka" };
                case "listint": return new[] { "qsdapriznakturnover" };
                case "listnat": return new[] { "qsdaissl" };
                case "listorg": return new[] { "qsdaissl" };
                case "n_obnul": return new[] { "qsdashetshik" };
                case "mfp_sconv": return new[] { "qsdadocname", "qsdastring", "qsdatable", "qsdacolumn" };
                case "yearmonthddgetyear": return new[] { "qsdadata" };
                case "togetnumber": return new[] { "qsdaegochislo" };
                case "qsdagetnumber": return new[] { "qsdaegochislo" };
                case "togetdays": return new[] { "qsdaegochislo" };
                case "pr_sozstr": return new[] { "qsdapr_massiv", "qsdapozdnz" };
                case "vvedpk": return new[] { "qsdaprotsent", "qsdatekst", "qsdatip" };
                case "mfpgetsum_string": return new[] { "qsdastring" };
                case "mfpgetsum_string1": return new[] { "qsdastring" };
                case "ratesend": return new[] { "qsdavisokiy", "qsdaminimalnyy" };
                case "ratesend1": return new[] { "qsdavisokiy", "qsdaminimalnyy" };
                case "mfpgetsum_string2": return new[] { "qsdastring" };
                case "sozdjarkii": return new[] { "qsdanb", "qsdazt", "qsdaizd" };
                case "gpostr": return new[] { "qsdaprr", "qsdaprr_ost", "qsdazst", "qsdairavnshkl" };
                case "vvedpgr": return new[] { "qsdaprr", "qsdazst", "qsdastr", "qsdatip" };
                case "btvedpgr": return new[] { "qsdastr", "qsdatip", "qst" };
                case "yearmonthday": return new[] { "qsdayearmonthday" };
                case "q_pr_prim": return new[] { "qsdatext10", "qsdapredzag", "qsdapredznach", "qsdalen" };
                case "q_pr_prim1": return new[] { "qsdatext10", "qsdapredzag", "qsdapredznach", "qsdalen" };
                case "storageinsert": return new[] { "qsdaid", "qsdaimiaserv", "qsdaj", "qsdaind" };
                // Six names. With eight arguments, indices 0 to 5 give these names and indices 6
                // and 7 give empty strings.
                case "gettable": return new[] { "qsdatypetable", "qsdabdparkaccessor", "qsdareadfile", "qsdaemptyrec", "qsdafileclose", "qsdaallcells" };
                case "gettablefield": return new[] { "qsdatypetablename", "qsdass_tableid", "qsdabdpark_accessor" };
                case "vnutrnomerslast1doggis": return new[] { "qsdaproizvedenie", "qsdaizdelie" };
                case "vnutrnomer_skl": return new[] { "qsdaskhema", "qsdaskhemaproizvedenie", "qsdaspisokchastey", "qsdaproizvedenie", "qsdaizdelie", "qsdaspeczadanie", "qsdanomerse" };
                case "poiqschast": return new[] { "qsdasp", "qsdano", "qsdavr", "qsdane", "qsdano_pos", "qsdanachal" };
                case "poiqschastst": return new[] { "qsdaskh", "qsdawho", "qsdaqvn", "qsdavr", "qsdaimya", "qste", "qsdatk", "qstp" };
                case "poiqschastts": return new[] { "qsdaskh", "qsdawho", "qsdaqvn", "qsdavr", "qsdaimya", "qste", "qsdatk" };
                case "var_count": return new[] { "qsdatext", "qsdaord", "qsdabit" };
                case "matrixranging": return new[] { "qsdamatrix" };
                case "primsvyaz": return new[] { "qsdaselectstr" };
                case "pr_dopprom": return new[] { "qstexst", "qsdachetsch", "qsdamaxstok", "qst3" };
                case "findtransferofobjects": return new[] { "qstecform" };
                case "addtexttstring": return new[] { "qsdaotdel", "qsdastring" };
                case "transformptr": return new[] { "qsdaspec_zad", "qsdatensor", "qsdaq_ex_i_matrix", "qsdaraspred", "qsdatip_list_input_l", "qsdachisch", "qsdamaxstok", "qsdatrue" };
                case "huppluswz": return new[] { "qsdasp", "qsdawid" };
                case "transformptrvalst": return new[] { "qsdatensor", "qsdaq_ex_i_matrix", "qsdathreeorfour", "qsdatrue", "qsdavozvodvstepenkriteria" };
                case "getpr_sozint": return new[] { "qsdaframe", "qsdafirstrow", "qsdaco", "qsdac_r_r" };
                case "getcrt_itd": return new[] { "qsdasp", "qsdaskhemaobjects", "qsdaiso", "qsdauserinterface", "qsdaremoteid", "qsdabdparkid" };
                case "getshablonres": return new[] { "qsdasp", "qsdaddloadingdata", "qsdaskhemaobjects", "qsdatemplate", "qsdaiso", "qsdaudoschet", "qsdauserinterface", "qsdaremoteid", "qsdabdparkid", "qsdakind" };
                case "tenpuhearstudence": return new[] { "qsdapoluchennsimvol", "qsdaprocesssymbol" };
                case "ysgetnextvalueseries": return new[] { "qsdasp", "qsdakorneva", "qsdastartvalue" };
                case "ysgetnextvalueseries2": return new[] { "qsdasp", "qsdakorneva", "qsdastartvalue" };
                case "ysgetnextvalueseries3": return new[] { "qsdasp", "qsdakorneva", "qsdastartvalue" };
                case "ysgetnextvalueseries4": return new[] { "qsdasp", "qsdakorneva", "qs8svoyluchay" };
                case "ysgetnextvalueseries5": return new[] { "qsdasp", "qsdakorneva", "qsdastartvalue" };
                case "pr_dopprom2": return new[] { "qsdatext180", "qsdamax", "qsdachethelp", "qsdatekst" };
                case "csatdlegs": return new[] { "qsdasp", "qsdaalognachshkladki", "qsdasha", "qsdauplur", "qsdamaxstok", "qsdasimwt", "qsdatrue" };
                case "mvmwalldocs": return new[] { "qsdapokolvalyut", "qsdamaximistok", "qsdataschet", "qsdatrue", "qsdapochastshowalert" };
                case "getstatwork": return new[] { "qsdasp", "qsdaq_komp_perm", "qsdaq_kadr_tabel", "qsdaq_statusrabot", "qsdatdatrabotp2", "qsdaq_resurs_object", "qsdatrude" };
                case "pr_potrebn_kolrab": return new[] { "qsdasp", "qst8", "qsdad", "qsdamaxstok" };
                case "vosstanovit_csatgg_najden": return new[] { "qsdadppodrazdelenie", "qsdadpperiod", "qsdadpid_procch_" };
                // The list holds twenty-one names. An index from 0 to 20 returns the entry at that
                // position, and 21 or more gives an empty name.
                case "tenpuhearstudtable": return new[] { "qsdasouch", "qypzstudtablicstr", "qsdawidthstudtable", "qsdapriverstrstudtable", "qsdainhalestudtable", "qsdaispolkoldejavuststudtable", "qsdarasswistudtable", "qsdaydalitstrokistudtable", "qsdaarenakonecstudtable", "qsdaarenakonecstudtable1", "qsdaarenastrokstudtable", "qsdakoncstudstrok", "qsdaydalitstrokistudtable1", "qsdaarenakonecstudtable2", "qsdaarenastrokstudtable1", "qsdakoncstudstrok1", "qsdaydalitstrokistudtable2", "qsdaarenakonecstudtable3", "qsdaarenastrokstudtable2", "qsdakoncstudstrok2", "qsdapoiskuchenikpostudtable" };
                case "findworkcenter": return new[] { "qsdawc", "qsdacrt", "qsdarzc_date", "qsdasp", "qsdaparameters", "qsdacluster", "qsdauserinterface", "qsdaremoteid", "qsdabdparkid" };
                case "rishburglynka1": return new[] { "qst1", "qstt", "qsdatt", "qsdawwmax", "qsdawwmax2", "qsdadscht", "qsdamaxstok", "qsdaskps", "qsdakolrab", "qsdatrue" };
                case "rish1": return new[] { "qst1", "qstt", "qsdatt", "qsdawwmax", "qsdawwmax2", "qsdadscht", "qsdamaxstok", "qsdaskps", "qsdakolrab", "qsdatrue" };
                case "sozdattr": return new[] { "qsdaparam", "qsdabdpar", "qsdauserinter", "qsdaremoteid" };
                case "gettmc": return new[] { "qsdacrt", "qsdaskhemaobjects", "qsdaobject", "qsdaqvarequair", "qsdakod" };
                case "getstatpeople": return new[] { "qsdaq_statistica_kolvo_lyudey", "qsdaq_tabel", "qsdaq_regstatus", "qsdaq_kadr_tabel", "qsdaq_vid_raboty", "qsdaq_zanyatoe_rabochee_mesto", "qsdaq_personality_document" };
                case "rishburglynke2ot2sin": return new[] { "qsdatt", "qsdakoncottt", "qsdawwmax", "qsdawwmax2", "qsdadscht", "qsdadschttabl", "qsdamaxstok", "qsdaskps", "qsdakolrab", "qsdakoeffmakspoek", "qsdatrue" };
                case "rishburglynke2_1ot2sin": return new[] { "qsdatt", "qsdakoncottt", "qsdawwmax", "qsdawwmax2", "qsdadscht", "qsdadschttabl", "qsdamaxstok", "qsdaskps", "qsdakolrab", "qsdakoeffmakspoek", "qsdatrue" };
                case "rishburglynky_2ot2sin": return new[] { "qsdatt", "qsdakoncottt", "qsdawwmax", "qsdawwmax2", "qsdadscht", "qsdadschttabl", "qsdamaxstok", "qsdaskps", "qsdakolrab", "qsdakoeffmakspoek", "qsdatrue" };
                // Twenty-two names, the last being qske. An index of 22 or higher reads as empty
                // on the fixed path.
                case "analysisbad": return new[] { "qsdasp", "qsdarq_id_doc_in", "qsdarq_unification_kind", "qsdarq_cr_time", "qsdastvr3", "qsdastvr4", "qsdastvr5", "qsdastvr6", "qsdastvr7", "qsdastvr8", "qsdastvr9", "qsdastvr10", "qsdastvr11", "qsdastvr12", "qsdastvr13", "qsdaq_division", "qsdaq_update_division", "qsdaq_сhange_data", "qsdaq_access_level", "qsdaq_good_message_type", "qsdaq_good_message_status", "qske" };
                case "addk2procst": return new[] { "ixlalix_sp", "ixlalix_dpid_procch", "ixlalix_tx", "ixlalix_ta", "ixlalix_fo", "ixlalix_mr", "ixlalix_r_a_pry", "ixlalix_opk" };
                case "addk2proc": return new[] { "ixlalix_sp", "ixlalix_id", "ixlalix_tx", "ixlalix_r_d", "ixlalix_mr", "ixlalix_r_a_pry", "ixlalix_opk" };
                case "addk2procovk": return new[] { "ixlalix_sp", "ixlalix_id", "ixlalix_tx", "ixlalix_r_d", "ixlalix_opk_pry" };
                case "winsupisp": return new[] { "qst2", "ixlalix_sp", "ixlalix_prtp", "ixlalix_ispolniteli", "ixlalix_winprocess", "ixlalix_maxstok" };
                // A long list read strictly by position. Any insertion or removal shifts every
                // later name by one index, so the order must follow the function's argument order.
                case "tenpuhearstudscale": return new[] { "ixlalix_result", "ixlalix_procesher", "ixlalix_magicnumber1", "ixlalix_uchpodr", "ixlalix_symbolname", "ixlalix_otsenkagod", "ixlalix_glubinakurs", "ixlalix_godzachislieizmenenniy", "ixlalix_stat100", "ixlalix_kursovayarabotauday", "ixlalix_izredkogoborzacommentaria", "ixlalix_litwebrityama", "ixlalix_nowskid", "ixlalix_zanpoambitsiozn", "ixlalix_noviysahimoscjobedit", "ixlalix_predmetmatestimir", "ixlalix_key", "ixlalix_hessianovariya", "ixlalix_vsegdabessil", "ixlalix_uvmnogovskidivay", "ixlalix_lixtnedsogovarervett", "ixlalix_zanpohudvtomchisl", "ixlalix_neprevyshmaxkol", "ixlalix_ohrnzaschanepoymin", "ixlalix_rukovodvqueststark", "ixlalix_pereschetitogovizre", "ixlalix_vidachlichnogodtchett", "ixlalix_izmmestgrapohdyad", "ixlalix_neotmenrydkeysdle", "ixlalix_zanpereschetbalzanusp", "ixlalix_inodtikurspoxendti", "ixlalix_hroststikonechirazr", "ixlalix_predmgrrayonsudsusp", "ixlalix_izgiblizkkurcit", "ixlalix_neperdkoligrsp", "ixlalix_potvedshcxltoyzad", "ixlalix_hesstrttgravtvis", "ixlalix_dayxoroshsvidle", "ixlalix_borzahdnahodkam", "ixlalix_litmezhrayonakadsost", "ixlalix_kursakdeditortali", "ixlalix_neperehodgruppakad", "ixlalix_bylbakaprjw", "ixlalix_vsegdaboyahudvedy", "ixlalix_dostupkowehe", "ixlalix_etwehetresvid", "ixlalix_hurastanksknowledge", "ixlalix_privodzhenbabvirlobk", "ixlalix_poluchzcenywangerr", "ixlalix_hudoestvblizkiconk", "ixlalix_nesootvodnotoroganem", "ixlalix_sotnyamigumimaniya", "ixlalix_izbiennakurcabort", "ixlalix_sdaemposeshav", "ixlalix_devnpropzakenxelzawt", "ixlalix_naprysdelsredvsh", "ixlalix_prishlobylorpopravet", "ixlalix_izgiblizkkurcitt", "ixlalix_drygmegaspecial", "ixlalix_vsegdastamspeppler", "ixlalix_izredkispogocomm", "ixlalix_poyuiltussugarpetrushka", "ixlalix_vsegdabudderdyskkurss", "ixlalix_predmgrramunivk", "ixlalix_comments1", "ixlalix_few_black_marks", "ixlalix_stat100old", "ixlalix_commnoascziliiproghee", "ixlalix_izgiblizkkurcittedit", "ixlalix_otmenpoogroschay5", "ixlalix_prsdmnozkyriksus", "ixlalix_ischdmitiseksess", "ixlalix_dosrallanweekách", "ixlalix_ischdmitiseksessoctmdi", "ixlalix_dosrallanweekáchoctmdi", "ixlalix_poyichgorebibabisa", "ixlalix_pomenyatgostppoelecz", "ixlalix_pomenyatgostppoelczoctmdi", "ixlalix_poisksobutyl", "ixlalix_chtoleniv", "ixlalix_drydpriusloviy", "ixlalix_obraztzdtoyd", "ixlalix_predmgrunisid", "ixlalix_predmgrnmerdot", "ixlalix_poyichgorebibazhanna", "ixlalix_izbasisvoiraspod", "ixlalix_obraztzdtoydoctmdi", "ixlalix_bilettriple", "ixlalix_privmrtreinog", "ixlalix_privmrtreinogoctmdi", "ixlalix_izgiblizkkurcitzadyt", "ixlalix_istinaprpop", "ixlalix_izbegseokone", "ixlalix_udstchisteovek", "ixlalix_obraztzvyon", "ixlalix_izbasisvoirascukr", "ixlalix_privzhenbysppoweex", "ixlalix_potvedshcxltoyzadt", "ixlalix_hesstrttgravtvist", "ixlalix_hesstrttgravtvisoctmdi", "ixlalix_tuphearstidentcomb", "ixlalix_otmenpoogroschayoctmdi", "ixlalix_otmenpoogroschaysoctmdi", "ixlalix_otmenpoogroschayzoctmdi", "ixlalix_eyobyavili", "ixlalix_eyobyaviliipytka", "ixlalix_knowypreby", "ixlalix_unixoroshpodgot", "ixlalix_vseh5poymal10rem", "ixlalix_hoditznatxo", "ixlalix_litpoieybtsele", "ixlalix_vseolimpiperedelal" };
                // Also positional, like the previous entry. Names containing non-ASCII letters are
                // returned exactly as written, because only the lookup key is lowercased, never
                // the values.
                case "tenpuhearstud": return new[] { "ixlalix_result", "ixlalix_procesher3", "ixlalix_predmetname", "ixlalix_symbolname", "ixlalix_yazykmagister2", "ixlalix_urovakademii", "ixlalix_urovprofobr", "ixlalix_urovmagistr", "ixlalix_plast4", "ixlalix_yazykmagister1", "ixlalix_yaz_all_sud", "ixlalix_plasthesstrttgravtvis", "ixlalix_plastprdvchyrass4", "ixlalix_uchpodr", "ixlalix_key", "ixlalix_anglosekcia", "ixlalix_godpostypeniyaspilef", "ixlalix_godzachislieizmenenniy", "ixlalix_stat100", "ixlalix_prnastimidppq", "ixlalix_iumetrazlog", "ixlalix_plastostt", "ixlalix_poln_otl_obr_by_rb", "ixlalix_poln_otl_obr_m_by_rb", "ixlalix_poln_otl_obr_mag_by_rb", "ixlalix_plastizzdoto", "ixlalix_dataokankypralg", "ixlalix_dataokankypralgoctm", "ixlalix_predpreshasshzalliles", "ixlalix_yaz_angl_fcs", "ixlalix_dataokankypr", "ixlalix_otmenpoogroschay5", "ixlalix_ischmitiseksess", "ixlalix_predpeshasshzcir", "ixlalix_dataokankypr1", "ixlalix_dataokankypr2", "ixlalix_dataokankypr3", "ixlalix_dataokankypr1octm", "ixlalix_dataokankypr2octm", "ixlalix_dataokankypr3octm", "ixlalix_istinaprpop", "ixlalix_dateonanppada", "ixlalix_yazykangl_as", "ixlalix_plastalmap4", "ixlalix_kauza", "ixlalix_studluchshiisluamka", "ixlalix_viplaohudacizn", "ixlalix_stat100spcvmm2", "ixlalix_eyobyaviliipytka", "ixlalix_yecse22", "ixlalix_i0tm42", "ixlalix_iumetraz", "ixlalix_stat100old", "ixlalix_speckurssh", "ixlalix_plast2uci", "ixlalix_plast1uci", "ixlalix_rparch", "ixlalix_rparch_extra1", "ixlalix_rparch_extra2", "ixlalix_rparch_extra3", "ixlalix_oribedditedtione", "ixlalix_rparch_extra4", "ixlalix_rparch_extra5", "ixlalix_zzpо13", "ixlalix_zzpo_magistr", "ixlalix_zzpo_profobr", "ixlalix_ncorr", "ixlalix_ssake", "ixlalix_prnaspahpocmdbcd", "ixlalix_yazikespd1eleckurwork", "ixlalix_otrygstupenniprofishsredobr", "ixlalix_predmgrishtrtyka", "ixlalix_speczymaymasternakyzakersvedokultlamakarkolta", "ixlalix_poyuiltussugarpetrushka", "ixlalix_analzdenneskuchendypesz", "ixlalix_gotspektraczyiihs", "ixlalix_redrauchtopic", "ixlalix_dovuzv1", "ixlalix_euzhoded82nad2st", "ixlalix_proyznayaninichegoinovogo", "ixlalix_isxelzuj", "ixlalix_swabodnoeobucheggsp", "ixlalix_durashxemdumblolem", "ixlalix_isxelzukonchmediaytsexdi", "ixlalix_plast4na6", "ixlalix_zdrainiitam", "ixlalix_stat100predmgrtrty", "ixlalix_wiajkloxlioctmdi", "ixlalix_dataokankypr1da", "ixlalix_dataokankypr2da", "ixlalix_dataokankypr3da", "ixlalix_redrasumftlactopana2murm", "ixlalix_testiruyolimpi", "ixlalix_redrauchasvistart", "ixlalix_vipolniltendhestop", "ixlalix_predmgrtrty", "ixlalix_wejkodpripravvioshptmdi", "ixlalix_gotspektraczyiihsit", "ixlalix_predmgrkreativ", "ixlalix_obrazkapdypowe2topstup", "ixlalix_analzduduesnimumom", "ixlalix_plast1nachangl", "ixlalix_obrazkapdypowe2topstupe2", "ixlalix_euhodedluja2listnaobr", "ixlalix_zzcvnitelnocens", "ixlalix_perevahvovrptmdi", "ixlalix_bylbakaprjw", "ixlalix_predmgrmetspectruncat", "ixlalix_proyeohotakxeraroc", "ixlalix_nepowelbastsenedy", "ixlalix_privarelmuflinvzenes", "ixlalix_redrauchpodspeckurss", "ixlalix_vsegdaostoraj", "ixlalix_technologio", "ixlalix_hestrittgravtvis2", "ixlalix_redrauchvlin11", "ixlalix_plast2nachangl", "ixlalix_predmgrkreativoctmdi", "ixlalix_euhodedluja2list", "ixlalix_istinaprpop20", "ixlalix_predmgrpctrtyka", "ixlalix_obrazkapdypowe2", "ixlalix_plastostut", "ixlalix_predmggrnme", "ixlalix_akademiainikolaytyr", "ixlalix_izuhristanksknowledge", "ixlalix_izgiblizkkurcittyr", "ixlalix_teximdoctmdi", "ixlalix_proyasnojistanksknow", "ixlalix_akademiathemult", "ixlalix_poltpoliuquristanks", "ixlalix_predmgrcognitivttp", "ixlalix_testiruyolimpiani", "ixlalix_privissipiluqzhizs", "ixlalix_cognvisualizationttp", "ixlalix_stat100tyrp", "ixlalix_privissipiluqzhizsdi", "ixlalix_plast2uci20", "ixlalix_predmgrdim", "ixlalix_hestrittgravtvis4", "ixlalix_ispolznossduvygod", "ixlalix_godpostypymerakon", "ixlalix_tempsruduhalzdbnapf", "ixlalix_hesstrtyd", "ixlalix_redrauchsree", "ixlalix_privoditv", "ixlalix_predmgrndrkadetr", "ixlalix_zhvFidschsafterz", "ixlalix_prcognttpoctmdi", "ixlalix_izmeggspdursvet", "ixlalix_prishlobylnami", "ixlalix_shcvets1", "ixlalix_stospskyidea", "ixlalix_technologioctmi", "ixlalix_ylpressawithmait", "ixlalix_bylobas", "ixlalix_hesstrttgravtvisi", "ixlalix_predmgrmextrvch", "ixlalix_teximistodomost", "ixlalix_predmgrnme1", "ixlalix_izgiblizkkurcit1", "ixlalix_expabspractomi", "ixlalix_privmrtreinogoctmdi", "ixlalix_nemnogoperesisrabot", "ixlalix_dopvstplastizzdoto", "ixlalix_dopvstdaplastipo", "ixlalix_prolimitakakbylonpervusovet", "ixlalix_dopvstinnsplasharmur", "ixlalix_debilpechalkod", "ixlalix_vsegdaboyahuddirecomm", "ixlalix_prvediprivedv", "ixlalix_legkoetprostop", "ixlalix_hestrttgravtvisit", "ixlalix_predmgrzvukiut", "ixlalix_otmenpoogroschay20", "ixlalix_etopervyej", "ixlalix_prishlobylhelpmesing", "ixlalix_plastanmejk12", "ixlalix_sdestxelanie", "ixlalix_redrauchmechsdd18vzg", "ixlalix_privissipiluqzhizsbgg", "ixlalix_nepowelbastsenedybgg", "ixlalix_prdrowitohdeneg", "ixlalix_dopvstprlacpomython", "ixlalix_nemnogonadoust", "ixlalix_koloniadumat", "ixlalix_iumetrazfsth", "ixlalix_redrahoeshatdir", "ixlalix_voenmedpredmet", "ixlalix_vremyanezhditxego", "ixlalix_dospsegenaxubr17ok", "ixlalix_plan15n", "ixlalix_shcyotsenkipyditas", "ixlalix_hestrittgravtvis7", "ixlalix_luchvsexelavstuden", "ixlalix_suprnaslshkpomyat", "ixlalix_primdazosvimdoserv", "ixlalix_danstudyfelbarpolit", "ixlalix_potomuwtojeshtintepryt", "ixlalix_nemnogopoln22", "ixlalix_vsegdaprichppmrropn", "ixlalix_sdestxelaniesdbjs", "ixlalix_analzhuobhedprsm", "ixlalix_predmgrpo", "ixlalix_ithodydrzchtsramsm", "ixlalix_firstinussrtosumsma", "ixlalix_lgotadetikrov25", "ixlalix_firstinussrtosberud", "ixlalix_vnutriuniversit", "ixlalix_vprgranfl23", "ixlalix_predmgrprmjikih", "ixlalix_dospredmetozn", "ixlalix_obucheniesvoemnapr", "ixlalix_ofvitlyubshspovok", "ixlalix_studetetsvearena", "ixlalix_zdoesfart", "ixlalix_iumetraztit", "ixlalix_iumetrazkyrhimmed", "ixlalix_kanarazradhbbr", "ixlalix_chventredkonlivst", "ixlalix_chaedornibuvature", "ixlalix_chawujnedomchcariknasv", "ixlalix_ganlunwilidrirwki", "ixlalix_dumenaddosamomprjh", "ixlalix_dumenaddojirstvohmary", "ixlalix_dumenaddobibifweievy", "ixlalix_kanaraddecjjarsetwlek", "ixlalix_nogapkaminrtogyrav", "ixlalix_nitaksrishihwieditiu", "ixlalix_innafkaflorencnexx", "ixlalix_kanaraxnovojsiboalwr", "ixlalix_kanarawolodarskdodbr", "ixlalix_kanarawovivkandobre", "ixlalix_nebylokinkinoprosx", "ixlalix_kanarai4tochwiejsdlhy", "ixlalix_tochnwiedictinichegonemo", "ixlalix_innafkaegorrglatz", "ixlalix_angelintorhowenbwes", "ixlalix_angelinburidamberadah9", "ixlalix_pohuchwilotbltvht", "ixlalix_kanaraoctmdi", "ixlalix_nemnogonadoco", "ixlalix_chaedornibuvatureoctmdi", "ixlalix_novoeiucwarxitmarxis", "ixlalix_rukovodvljiv", "ixlalix_dumenaddobibifweieevyoctmdi", "ixlalix_dumenaddosamomprjhoctmdi", "ixlalix_dumenaddojirstvohmaryoctmdi", "ixlalix_budwdvornradostfsh", "ixlalix_nitaksrishihwieditiuoctmdi", "ixlalix_angelintorhowenbwesoctmdi", "ixlalix_zichwilendfcanportoctmdi", "ixlalix_zhanjakkivandozv", "ixlalix_ganlunwilidrirwkioctmdi", "ixlalix_zhiveshknignechitaesh", "ixlalix_razumvlrh", "ixlalix_dantejlentrscaenemdram", "ixlalix_addlzidan", "ixlalix_kesdeddyµ", "ixlalix_akademicbxch", "ixlalix_svrmadamrozdevidubilru", "ixlalix_innafkaegorrglatzoctmdi", "ixlalix_perekinylednorsvoegoi", "ixlalix_sdestxelanieoctmdi", "ixlalix_vsegdaedemvnogom", "ixlalix_tochnwiedictinicheg", "ixlalix_contradictoradom", "ixlalix_privymrtreinog", "ixlalix_propustlekcidovredryn26", "ixlalix_umeetemdvpalk", "ixlalix_nebylokinkinopros", "ixlalix_izuchzarhzdiptmti" };
                case "anschet_dog": return new[] { "ixlalix_sp" };
                case "exchangerate": return new[] { "ixlalix_sp", "ixlalix_dp_curr", "ixlalix_kod_valiuty", "ixlalix_currency_id", "ixlalix_charcode", "ixlalix_data", "ixlalix_tip", "ixlalix_id_sprav" };
                case "valiutaschet": return new[] { "ixlalix_sp", "ixlalix_perem_sp", "qss_mas", "ixlalix_f", "ixlalix_razdelpr" };
                case "chislospisu": return new[] { "ixlalix_au012", "ixlalix_au013" };
                case "udostfile": return new[] { "ixlalix_shema", "ixlalix_objectid", "ixlalix_type" };
                case "analizvrpr": return new[] { "ixlalix_sp", "ixlalix_proektkod", "ixlalix_param", "ixlalix_unikkey" };
                case "analvrpr": return new[] { "ixlalix_sp", "ixlalix_params", "ixlalix_analizprid_result" };
                case "alertvsplreszkyredech": return new[] { "ixlalix_sp", "ixlalix_comment" };
                case "allclass": return new[] { "ixlalix_ssfile" };
                case "dltloc": return new[] { "ixlalix_av_cp" };
                case "getmesswrongowner": return new[] { "ixlalix_sp", "ixlalix_id_wm_work_list", "ixlalix_spisokuchastr", "ixlalix_vsego_sev" };
                // The first entry, ixlalix_sp, matches the first entry of most lists in this part
                // of the table. Index 0 yields it, and later positions follow the list order.
                case "defattributpoisknom": return new[] { "ixlalix_sp", "ixlalix_pnz", "ixlalix_pn5z", "ixlalix_pp2z", "ixlalix_pps2z", "ixlalix_pn6z", "ixlalix_pobzn", "ixlalix_pobrv", "ixlalix_poblz", "ixlalix_porsz", "ixlalix_pojz", "ixlalix_otvz", "ixlalix_ipz", "ixlalix_pncz", "ixlalix_pz2l", "ixlalix_pz5l", "ixlalix_pz7z", "ixlalix_talz", "ixlalix_prtp", "ixlalix_pw", "ixlalix_pz9z", "ixlalix_pz15z", "ixlalix_pz16z", "ixlalix_pz8z", "ixlalix_pz10z", "ixlalix_pz1z", "ixlalix_pz3z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz23z", "ixlalix_pz22z", "ixlalix_pz13z" };
                case "additlistinarhlfd": return new[] { "ixlalix_sp", "ixlalix_smk", "ixlalix_pnz", "ixlalix_pn5z", "ixlalix_pp2z", "ixlalix_pps2z", "ixlalix_pn6z", "ixlalix_pobrv", "ixlalix_pobzn", "ixlalix_poblz", "ixlalix_porsz", "ixlalix_pojz", "ixlalix_otvz", "ixlalix_pncz", "ixlalix_pz2l", "ixlalix_pz3l", "ixlalix_pz5l", "ixlalix_tu", "ixlalix_gosi16lup", "ixlalix_snk", "ixlalix_gotz", "ixlalix_pps2l", "ixlalix_pocz12", "ixlalix_pocz32", "ixlalix_pocz42", "ixlalix_pz1z", "ixlalix_pz10z", "ixlalix_pz11z", "ixlalix_pz13z", "ixlalix_pz15z", "ixlalix_pz16z", "ixlalix_pz17z", "ixlalix_pz18z", "ixlalix_pz22z", "ixlalix_pz23z", "ixlalix_pz3z", "ixlalix_pz4z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz7z", "ixlalix_pz8z", "ixlalix_pz1l", "ixlalix_pz22l", "ixlalix_pz23l", "ixlalix_pz24l", "ixlalix_pz25l", "ixlalix_pz26l", "ixlalix_pp1l", "ixlalix_pp2l", "ixlalix_kkr", "ixlalix_okr" };
                case "defattributpolkaz": return new[] { "ixlalix_sp", "ixlalix_pnz", "ixlalix_pn5z", "ixlalix_pp2z", "ixlalix_pps2z", "ixlalix_pn6z", "ixlalix_pobzn", "ixlalix_pobrv", "ixlalix_poblz", "ixlalix_porsz", "ixlalix_pojz", "ixlalix_otvz", "ixlalix_ipz", "ixlalix_pncz", "ixlalix_pz2l", "ixlalix_pz5l", "ixlalix_prtp", "ixlalix_pw", "ixlalix_pz1z", "ixlalix_pz3z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz7z", "ixlalix_pz8z", "ixlalix_pz9z", "ixlalix_pz10z", "ixlalix_pz13z", "ixlalix_pz15z", "ixlalix_pz16z", "ixlalix_pz22z", "ixlalix_pz23z", "ixlalix_pz36l", "ixlalix_pz1l", "ixlalix_pz22l", "ixlalix_pz23l", "ixlalix_pz24l", "ixlalix_pz25l", "ixlalix_pz26l" };
                case "dltdatadoglad": return new[] { "ixlalix_sp", "ixlalix_dp_orgpn", "ixlalix_dp_orgkontr", "ixlalix_dp_dogovor", "ixlalix_dp_filialdogovor", "ixlalix_dp_peredachap" };
                case "dltpokrspopsigd": return new[] { "ixlalix_sp", "ixlalix_dp_str", "ixlalix_dp_data_" };
                case "duplpovk": return new[] { "ixlalix_sp", "ixlalix_dp_povkdu", "ixlalix_dp_povkmu", "ixlalix_dp_tipoperds", "ixlalix_dp_tipoperpn" };
                case "regvz": return new[] { "ixlalix_sp", "ixlalix_pz1z", "ixlalix_pz2z", "ixlalix_pz3z", "ixlalix_pz4z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz7z", "ixlalix_pz16z", "ixlalix_pz17z", "ixlalix_pz18z", "ixlalix_pz9z", "ixlalix_pz10z", "ixlalix_pz11z", "ixlalix_pz12z", "ixlalix_pz13z", "ixlalix_pz14z", "ixlalix_pz15z", "ixlalix_pz19z", "ixlalix_pz20z", "ixlalix_pz21z", "ixlalix_pz22z", "ixlalix_pz23z", "ixlalix_pz24z", "ixlalix_pz25z", "ixlalix_pz26z", "ixlalix_pz27z", "ixlalix_pz28z", "ixlalix_pz29z", "ixlalix_pz30z", "ixlalix_prtp", "ixlalix_paz", "ixlalix_pozz", "ixlalix_moz", "ixlalix_tu", "ixlalix_mp" };
                case "dltdoglad": return new[] { "ixlalix_sp", "ixlalix_dp_organizaciyapn", "ixlalix_dp_palatakomandir", "ixlalix_dp_dolgkomandir", "ixlalix_dp_paletaapn", "ixlalix_dp_personapn", "ixlalix_dp_vspom_id", "ixlalix_dp_dolgpn", "ixlalix_dp_organizaciya", "ixlalix_dp_dogovor", "ixlalix_dp_filialdogovor" };
                case "changeprovprovsetwithcheckconfig": return new[] { "ixlalix_sp", "ixlalix_q_wm_work_list", "ixlalix_q_wm_checks_list", "ixlalix_q_wm_checks_list_result_copy", "ixlalix_q_wm_checks_list_result_search" };
                case "changeprovprovsetwithcheck": return new[] { "ixlalix_sp", "ixlalix_q_wm_work_list", "ixlalix_proof", "ixlalix_pn_org", "ixlalix_use_configuration", "ixlalix_q_work_list", "ixlalix_qz_attr" };
                case "changeprovprovsetwosearch": return new[] { "ixlalix_sp", "ixlalix_q_wm_work_list", "ixlalix_q_wm_difect", "ixlalix_q_prov", "ixlalix_prov", "ixlalix_pn_organization", "ixlalix_difect" };
                case "changeprovprovset": return new[] { "ixlalix_sp", "ixlalix_q_wm_work_list", "ixlalix_proof", "ixlalix_pn_org", "ixlalix_wm_defect_uuid", "ixlalix_q_prov", "ixlalix_prov" };
                case "changeprovset": return new[] { "ixlalix_sp", "ixlalix_q_wm_work_list", "ixlalix_proof", "ixlalix_pn_org", "ixlalix_qz_attr" };
                case "collectmsg": return new[] { "ixlalix_sp", "ixlalix_dp_zcounter", "ixlalix_dp_csats", "ixlalix_dp_zast", "ixlalix_dp_ysnmpz", "ixlalix_dp_present", "ixlalix_dp_type_counter" };
                case "compareloadqstandardcfqs": return new[] { "ixlalix_sp", "qs9std_id", "qs9std_id_cat" };
                case "compareloadqstandardcfq": return new[] { "ixlalix_sp", "ixlalix_row_cf", "ixlalix_row_qs" };
                case "declaration1": return new[] { "ixlalix_sp", "ixlalix_pz3z", "ixlalix_pz4z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz7z", "ixlalix_pz16z", "ixlalix_pz21z", "ixlalix_pz22z", "ixlalix_pz36l", "ixlalix_pz1l", "ixlalix_pz2l", "ixlalix_pz9z", "ixlalix_pz8z", "ixlalix_pz15z", "ixlalix_pz30z", "ixlalix_pz14z", "ixlalix_pz17z", "ixlalix_pz18z", "ixlalix_pz2z", "ixlalix_pz32z", "ixlalix_pz31z", "ixlalix_pz22l", "ixlalix_pz23l", "ixlalix_pz24l", "ixlalix_pz25l", "ixlalix_pz26l", "ixlalix_pz23z", "ixlalix_declaration", "ixlalix_actualizationobjecthighest", "ixlalix_add_params" };
                case "declaration2": return new[] { "ixlalix_sp", "ixlalix_s", "ixlalix_p", "ixlalix_all", "ixlalix_df", "ixlalix_z", "ixlalix_declaration", "ixlalix_all_objects" };
                case "declarationzinselect": return new[] { "ixlalix_sp", "ixlalix_pz3z", "ixlalix_pz4z", "ixlalix_pz5z", "ixlalix_pz6z", "ixlalix_pz7z", "ixlalix_pz16z", "ixlalix_pz21z", "ixlalix_pz22z", "ixlalix_pz1l", "ixlalix_pz36l", "ixlalix_pz9z", "ixlalix_pz8z", "ixlalix_pz15z", "ixlalix_pz30z", "ixlalix_pz17z", "ixlalix_pz18z", "ixlalix_pz2z", "ixlalix_pz32z", "ixlalix_pz31z", "ixlalix_pz23z", "ixlalix_pz2l", "ixlalix_pz22l", "ixlalix_pz23l", "ixlalix_pz24l", "ixlalix_pz25l", "ixlalix_pz26l", "ixlalix_z" };
                case "deleterootrepoysecuredfiled": return new[] { "ixlalix_sp", "ixlalix_parent", "ixlalix_std_id", "ixlalix_flag" };
                case "deleterootrepoysecuredfile": return new[] { "ixlalix_sp", "ixlalix_parent", "ixlalix_std_id", "ixlalix_flag" };
                case "dispatchloadingofrepositories": return new[] { "ixlalix_sp" };
                case "downloadcmp": return new[] { "ixlalix_sp", "ixlalix_q_dl_cmp", "ixlalix_cmp" };
                case "downloadcsat": return new[] { "ixlalix_sp", "ixlalix_q_dl_csat", "ixlalix_csat" };
                case "downloadtsa": return new[] { "ixlalix_sp", "ixlalix_q_dl_tsa", "ixlalix_tsa" };
                case "gendocv1sql": return new[] { "ixlalix_sp", "ixlalix_e_table", "ixlalix_e_doc", "ixlalix_cas1", "ixlalix_p_table", "ixlalix_p_doc", "ixlalix_cas2", "ixlalix_out_result", "ixlalix_id", "ixlalix_data", "ixlalix_number", "ixlalix_maxidfrom" };
                case "findobj": return new[] { "ixlalix_sp", "ixlalix_o_id", "ixlalix_o_vr_id" };
                case "generatedocumentrootryadov": return new[] { "ixlalix_sp" };
                case "generatedocumentstrcatzakaztrid": return new[] { "ixlalix_sp" };
                case "generatedocumentstreximnalic": return new[] { "ixlalix_sp" };
                case "generatedocumentstreximnalic9": return new[] { "ixlalix_sp" };
                case "generatedocumentstrfatzakaztrid": return new[] { "ixlalix_sp" };
                case "generatedocumentstrrootryadovshema": return new[] { "ixlalix_sp", "ixlalix_q_stsadov", "ixlalix_q_lichniystsadov" };
                case "generatedocumentstrroottrid": return new[] { "ixlalix_sp", "ixlalix_q_tr_id" };
                case "generatedocumentstrrootzakazid": return new[] { "ixlalix_sp", "ixlalix_q_zakaz_id" };
                case "generatedocumentstrroute": return new[] { "ixlalix_sp", "ixlalix_q_chain", "ixlalix_q_zakaz" };
                case "generatedocumentstrrouteydv": return new[] { "ixlalix_sp", "ixlalix_qm", "ixlalix_qs" };
                case "getlistoforgpractice": return new[] { "ixlalix_sp", "ixlalix_nir_id", "ixlalix_p1", "ixlalix_p2", "ixlalix_p3", "ixlalix_p4", "ixlalix_p5", "ixlalix_sp2" };
                case "getautonumberttd": return new[] { "ixlalix_sp" };
                case "getbuznumber": return new[] { "ixlalix_sp" };
                case "getlistorgupr": return new[] { "ixlalix_sp", "ixlalix_q_buz", "ixlalix_rd", "ixlalix_id_doc_r" };
                case "getlistorg": return new[] { "ixlalix_sp", "ixlalix_q_sourse_doc_tmp_all" };
                case "getmissingstandard": return new[] { "ixlalix_sp", "ixlalix_q_cf_all", "ixlalix_q_cmp_cf_all", "qs8_std_id", "ixlalix_std" };
                case "teximobjectscatalogstandardsupplyid": return new[] { "ixlalix_sp", "ixlalix_kontr", "ixlalix_cmp", "ixlalix_naznach", "ixlalix_par1", "ixlalix_par2", "ixlalix_par3", "ixlalix_par4" };
                case "currentworkwasbd": return new[] { "ixlalix_sp" };
                case "buildgeneralreportredpole": return new[] { "ixlalix_sp" };
                case "buildreportchanges": return new[] { "ixlalix_sp" };
                case "deserializestddescription": return new[] { "ixlalix_std" };
                case "calculationofquality": return new[] { "ixlalix_sp", "ixlalix_q_product", "ixlalix_tolerance", "ixlalix_d", "ixlalix_combinationrepresentative" };
                case "scalingcoefficient": return new[] { "ixlalix_number" };
                case "separationcompositescomponents": return new[] { "ixlalix_works" };
                case "savecalcchain": return new[] { "ixlalix_sp" };
                case "uprload1ff": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "uprload1ffhtml": return new[] { "ixlalix_sp" };
                case "uprload1fhtml": return new[] { "ixlalix_sp" };
                case "sendnpacketstohost": return new[] { "ixlalix_sp", "ixlalix_q_server" };
                case "sendpacketstohost": return new[] { "ixlalix_sp" };
                case "loadingofrepositories": return new[] { "ixlalix_sp", "ixlalix_contract", "ixlalix_wosnablank", "ixlalix_numpage", "ixlalix_pagetype", "ixlalix_sps2_2", "ixlalix_sps2_op_2", "ixlalix_oper", "ixlalix_ispfio", "ixlalix_nameuser", "ixlalix_nameuser1", "ixlalix_nameform", "ical1", "ixlalix_endperid", "ixlalix_begperid", "ixlalix_numpar", "ixlalix_kint", "ixlalix_mint", "ixlalix_mintl", "ixlalix_desine", "ixlalix_ipolnck", "ixlalix_qskolottrpol", "ixlalix_qsiterzav", "ixlalix_qsterminoperyzad1", "ixlalix_qsterminoperyzad2", "ixlalix_qsterminoperyzad3", "ixlalix_qsterminoperyzad4", "ixlalix_qsterminoperyzad5", "ixlalix_qsterminoperyzad6", "ixlalix_qsterminoperyzad7", "ixlalix_qsterminoperyzad8", "ixlalix_qsterminoperyzad9", "ixlalix_qskolottrzav", "ixlalix_kvo", "ixlalix_rycheck1", "ixlalix_rycheck2", "ixlalix_rycheck3", "ixlalix_rycheck4" };
                case "loadiniformuploadingparametersreport": return new[] { "ixlalix_sp" };
                case "buildauditreport": return new[] { "ixlalix_sp", "ixlalix_v1", "ixlalix_v2", "ixlalix_v1_str", "ixlalix_v2_str" };
                case "buildinconsistencynomenclaturereport": return new[] { "ixlalix_sp" };
                case "buildinconsistencyreport": return new[] { "ixlalix_sp", "ixlalix_q_set_roots", "ixlalix_q_set_roots_str", "ixlalix_flag_separate", "ixlalix_flag_autom", "ixlalix_q_tsa_exclusion" };
                case "checkajartstsa": return new[] { "ixlalix_sp", "ixlalix_q_autom", "ixlalix_q_tsart", "ixlalix_q_ajartstsa" };
                case "checkajartstsaqsrs_set": return new[] { "ixlalix_sp", "ixlalix_q_ajartstsa" };
                case "cm_cq_tsacheckcsat": return new[] { "ixlalix_sp", "ixlalix_q_f_in_cq_tsa", "ixlalix_q_f_in_csat", "ixlalix_q_f_in_cm" };
                case "cm_cq_tsacheckcq": return new[] { "ixlalix_sp", "ixlalix_q_f_cq_tsa", "ixlalix_q_f_cq" };
                case "cm_cq_tsach": return new[] { "ixlalix_sp", "ixlalix_q_f_cm_in_cq_tsa", "ixlalix_q_f_cm", "ixlalix_q_f_cq_in_cq_tsa", "ixlalix_q_f_cq", "ixlalix_q_f_ch_in_cq_tsa" };
                case "cm_cq_tsacheckch": return new[] { "ixlalix_sp", "ixlalix_q_f_ch_in_cq_tsa", "ixlalix_q_f_ch" };
                case "clearsecurity": return new[] { "ixlalix_sp", "ixlalix_constraints" };
                case "cm_cq_tsa": return new[] { "ixlalix_sp", "ixlalix_q_parent_f_in", "ixlalix_q_inv_r_tsa", "ixlalix_q_ar_cm", "ixlalix_q_ar_cq", "ixlalix_q_cm", "ixlalix_q_cq", "ixlalix_q_tsa", "ixlalix_flag_m_cq_tsa", "ixlalix_type_tsa" };
                case "cm_cq_tsadelete": return new[] { "ixlalix_sp" };
                case "cm_cq_tsasetinfo": return new[] { "ixlalix_sp" };
                case "cm_cq_tsainsertptd": return new[] { "ixlalix_sp", "ixlalix_q_cl_cm_cq_tsa", "ixlalix_q_buz" };
                case "gnecqsstrucachstand": return new[] { "ixlalix_sp" };
                case "m_vypolm_plan": return new[] { "ixlalix_sp" };
                case "checkscal": return new[] { "ixlalix_sp", "ixlalix_csat_row_id", "ixlalix_q_checkcsatdown" };
                case "getmsgselectobj": return new[] { "ixlalix_sp", "ixlalix_messageid", "ixlalix_q_sse", "ixlalix_mib", "ixlalix_nameclient", "ixlalix_coordsse", "ixlalix_userinterface", "ixlalix_predictattr" };
                case "getstern": return new[] { "ixlalix_sp" };
                case "getstern2": return new[] { "ixlalix_sp", "ixlalix_scount" };
                case "getstern3": return new[] { "ixlalix_sp" };
                case "getstern4": return new[] { "ixlalix_sp" };
                case "cm_cq_tsainserztd": return new[] { "ixlalix_sp", "ixlalix_q_cl_cm_cq_tsa", "ixlalix_q_buz" };
                case "m_ev_id_cm": return new[] { "ixlalix_sp" };
                case "m_ev_id_cq": return new[] { "ixlalix_sp" };
                case "getrootztd": return new[] { "ixlalix_sp", "ixlalix_q_buz" };
                // A label mixing scripts still has to match the lowered input character for
                // character, so the input must use the same letters in the same scripts.
                case "importывсех": return new[] { "ixlalix_sp", "ixlalix_importnotes", "ixlalix_q_cpritchaswold", "ixlalix_q_cpritchaswnew", "ixlalix_q_cprit1", "ixlalix_q_cprit2", "ixlalix_q_buz" };
                case "uploadzip": return new[] { "ixlalix_sp" };
                // Returned names keep their case, such as q_filesSTDCMD and
                // ixlalix_continueDoneWithSignErrors. Case folding applies only to the function
                // name used as the key.
                case "importbytes": return new[] { "ixlalix_sp", "ixlalix_q_zip", "ixlalix_q_zip_local", "q_filesSTDCMD", "ixlalix_importnotes1", "ixlalix_importnotes2", "ixlalix_q_buz", "ixlalix_continueDoneWithSignErrors" };
                case "upload1": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "importinfobase": return new[] { "ixlalix_sp", "ixlalix_q_cpritchaswold", "ixlalix_q_cpritchaswnew", "ixlalix_q_cprit1", "ixlalix_q_cprit2" };
                case "unzip": return new[] { "ixlalix_sp" };
                case "importing": return new[] { "ixlalix_sp", "ixlalix_importnotes", "ixlalix_q_cpritchaswold", "ixlalix_q_cpritchaswnew", "ixlalix_q_cprit1", "ixlalix_q_cprit2", "ixlalix_q_buz" };
                case "getattributes": return new[] { "ixlalix_sp", "ixlalix_name_uc" };
                case "ifnotnulltype": return new[] { "ixlalix_sp", "ixlalix_type_of_request", "ixlalix_cat_type_m" };
                case "synchronizecatobjects": return new[] { "ixlalix_sp" };
                case "readdd": return new[] { "ixlalix_sp", "ixlalix_ipdd", "ixlalix_dn", "ixlalix_pvr_mesid", "ixlalix_id_pstri", "ixlalix_iploc", "ixlalix_mst", "ixlalix_prrv", "ixlalix_roleandpartition", "ixlalix_polya", "ixlalix_mib" };
                case "getrootfromshengine": return new[] { "ixlalix_sp", "ixlalix_system_ip" };
                case "uploadsstorderdate": return new[] { "ixlalix_sp", "ixlalix_q_sapuplddo", "ixlalix_date_content" };
                case "uploading": return new[] { "ixlalix_sp", "ixlalix_etalon" };
                case "getverify": return new[] { "ixlalix_sp", "ixlalix_q_val" };
                case "new_row_sse": return new[] { "ixlalix_sp", "ixlalix_q_data" };
                case "showwindowcatchanges": return new[] { "ixlalix_sp" };
                case "uploadcsatingesexdoc": return new[] { "ixlalix_sp", "ixlalix_q_doc" };
                case "uploaddataulysses": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies", "ixlalix_q_order_full_descr" };
                case "modalsetsdialog": return new[] { "ixlalix_sp", "ixlalix_standardid", "ixlalix_formobjectid" };
                case "gestdocbynomianinwn": return new[] { "ixlalix_sp" };
                case "getformeditrzg": return new[] { "ixlalix_sp" };
                case "gestwordbynomianinwn": return new[] { "ixlalix_sp" };
                case "getobjectid": return new[] { "ixlalix_sp", "ixlalix_sh_id", "ixlalix_objtype_id", "ixlalix_id_zv" };
                case "getobjecttypeid": return new[] { "ixlalix_sp", "ixlalix_sh_id", "ixlalix_name" };
                case "readvtozvlab": return new[] { "ixlalix_sp", "ixlalix_q_info_data", "ixlalix_sdate", "ixlalix_tm_comm", "ixlalix_farmcd", "ixlalix_fgr", "ixlalix_tazs", "ixlalix_is_ufbl" };
                case "gettzv": return new[] { "ixlalix_sp", "ixlalix_iter" };
                case "readdada4": return new[] { "ixlalix_sp", "ixlalix_id_wm_amount", "ixlalix_w_date", "ixlalix_s_date", "ixlalix_id_wm_shconum", "ixlalix_quantity", "ixlalix_typeofper" };
                case "new_row_ch": return new[] { "ixlalix_sp", "ixlalix_q_data" };
                case "insertversionflexiblenomenclature": return new[] { "ixlalix_sp" };
                case "logexecuteread": return new[] { "ixlalix_sp" };
                case "readispardbd": return new[] { "ixlalix_sp", "ixlalix_iprtp", "ixlalix_dn", "ixlalix_pvr_mesid", "ixlalix_iploc", "ixlalix_polya" };
                case "new_row_rfid": return new[] { "ixlalix_sp", "ixlalix_q_data" };
                case "b_prevprocesszav": return new[] { "ixlalix_sp", "ixlalix_qob", "ixlalix_sel", "ixlalix_ob", "ixlalix_y", "ixlalix_br" };
                case "read1pardbd": return new[] { "ixlalix_sp", "ixlalix_iprtp", "ixlalix_dn", "ixlalix_pvr_mesid", "ixlalix_id_pstri", "ixlalix_iploc", "ixlalix_mst", "ixlalix_prrv", "ixlalix_roleandpartition", "ixlalix_polya" };
                case "gettransformtvs": return new[] { "ixlalix_sp", "qst2", "ixlalix_q_for_form" };
                case "readform1buf": return new[] { "ixlalix_sp", "ixlalix_iform", "ixlalix_mesid", "ixlalix_q_prep", "ixlalix_n_form", "ixlalix_tablename", "ixlalix_id_pstri" };
                case "inserttask": return new[] { "ixlalix_sp" };
                case "readdsqln3": return new[] { "ixlalix_sp" };
                case "updatebd1u1": return new[] { "ixlalix_sp", "ixlalix_pvr_mesid", "ixlalix_polya", "ixlalix_mst" };
                case "updatenhyql": return new[] { "ixlalix_sp", "ixlalix_pvr_mesid", "ixlalix_polya" };
                case "updatebd2u1": return new[] { "ixlalix_sp", "ixlalix_pvr_mesid", "ixlalix_polya" };
                case "dospisl": return new[] { "ixlalix_sp", "ixlalix_polya" };
                case "readdv11bd1": return new[] { "ixlalix_sp", "ixlalix_idppstri", "ixlalix_fKrDate", "ixlalix_ourn", "ixlalix_tm_dateoref" };
                case "readdv11bd2": return new[] { "ixlalix_sp" };
                // The joined constant differs from the readdcsel label further down, so the two
                // names stay separate. This one yields three names and readdcsel yields four.
                case "readdcsel" + "nar": return new[] { "ixlalix_sp", "ixlalix_idppstri", "ixlalix_tm_dateoref" };
                case "gettariffval": return new[] { "ixlalix_sp", "ixlalix_stm_date_actual", "ixlalix_idppstri" };
                case "tm_picakz": return new[] { "ixlalix_sp", "ixlalix_saveDataFormatOn" };
                case "uprload1os": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "getopersum": return new[] { "ixlalix_sp", "ixlalix_tm_datepo", "ixlalix_idppstri" };
                case "inrts": return new[] { "ixlalix_sp", "ixlalix_q" };
                case "getpnzactual": return new[] { "ixlalix_sp" };
                case "obnipstrsplhvoplanvoi": return new[] { "ixlalix_sp", "ixlalix_id_wm_plan_pg", "ixlalix_id_wm_plan_pg_pn", "ixlalix_srok_end_from_plan_pn" };
                case "readhdpdx": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "createloadprogram": return new[] { "ixlalix_sp", "ixlalix_standardid", "ixlalix_loadname", "ixlalix_description", "ixlalix_useoracledbscript" };
                case "getpk": return new[] { "ixlalix_sp" };
                case "deletestdgenerator": return new[] { "ixlalix_sp", "ixlalix_std", "ixlalix_formobject" };
                case "removesubscriptionpromo": return new[] { "ixlalix_sp", "ixlalix_idstd", "ixlalix_idatd" };
                case "readgsog": return new[] { "ixlalix_sp", "ixlalix_mcount", "ixlalix_slan", "ixlalix_plan", "ixlalix_mp", "ixlalix_otvz", "ixlalix_pobrv", "ixlalix_ccc" };
                case "getpnztransform": return new[] { "ixlalix_sp", "ixlalix_q_priority", "ixlalix_q_datefrom", "ixlalix_q_dateto", "ixlalix_proof", "ixlalix_proofisp" };
                case "addatributekomplinvestspisok": return new[] { "ixlalix_sp", "ixlalix_id_wm_plan_pg", "ixlalix_id_wm_plan_pg_pn" };
                case "addattributechildstsasr": return new[] { "ixlalix_sp", "ixlalix_selectstr" };
                case "getdfattold": return new[] { "ixlalix_sp", "ixlalix_marnett" };
                case "readdada1": return new[] { "ixlalix_sp", "ixlalix_id_wm_const_indic", "ixlalix_w_date", "ixlalix_s_date", "ixlalix_id_wm_shconum", "ixlalix_quantity", "ixlalix_typeofper" };
                case "sozdcisattr1form": return new[] { "ixlalix_sp", "ixlalix_id_wm_amount" };
                case "getnameobris": return new[] { "ixlalix_sp", "ixlalix_q_attr" };
                case "getdetalpn": return new[] { "ixlalix_sp", "ixlalix_q_row" };
                case "readdoop": return new[] { "ixlalix_sp", "ixlalix_csat", "ixlalix_csat1", "ixlalix_csat2", "ixlalix_tm_csort", "flactsattr" };
                case "insertov": return new[] { "ixlalix_sp", "ixlalix_answersreceived", "ixlalix_standardid", "ixlalix_uiclassname", "ixlalix_uivalue" };
                case "readreadrsrs": return new[] { "ixlalix_sp", "ixlalix_q_often", "ixlalix_q_зац_прект_зи_2011_2", "ixlalix_котельная_по_производству_риофла", "ixlalix_sv_buz", "ixlalix_t2", "ixlalix_category", "ixlalix_ijust" };
                case "removearticledocumentexp": return new[] { "ixlalix_sp", "ixlalix_idstd" };
                case "createtableform": return new[] { "ixlalix_sp", "ixlalix_standardid" };
                case "calculationquantatts": return new[] { "ixlalix_sp", "ixlalix_qz_works", "ixlalix_qz_selectstr" };
                case "создсоотпункта": return new[] { "ixlalix_sp" };
                case "getcrt": return new[] { "ixlalix_sp", "ixlalix_skhemaobjects", "ixlalix_q_lev_sap", "ixlalix_pdstd_class" };
                // The shorter label matches only an input equal to readdcsel. An input of
                // readdcsel plus more text matches the joined label above, or the default branch.
                case "readdcsel": return new[] { "ixlalix_sp", "ixlalix_idppstri", "ixlalix_fKrDate", "ixlalix_tm_dateoref" };
                case "getcifa": return new[] { "ixlalix_sp", "ixlalix_q_car", "ixlalix_q_car_id", "ixlalix_car_types" };
                case "getbufferobject": return new[] { "ixlalix_sp", "ixlalix_q_temp_ko" };
                case "calcbuffervozminchast": return new[] { "ixlalix_sp", "ixlalix_q_temp_ov" };
                case "updatecsatsstdvabrrrghr": return new[] { "ixlalix_sp", "ixlalix_q_std_def", "qz_csat1_id" };
                case "removeeleminvalid": return new[] { "ixlalix_sp" };
                case "procskvoiz": return new[] { "ixlalix_sp", "ixlalix_objid", "ixlalix_attr_id" };
                case "setstatustechelem": return new[] { "ixlalix_sp", "ixlalix_buz", "ixlalix_isaccord" };
                case "ifprovnottidsap": return new[] { "ixlalix_sp" };
                case "complyminmaxwithpoblie": return new[] { "ixlalix_sp" };
                case "сфцарпкпуосс": return new[] { "ixlalix_sp" };
                case "getindexsort": return new[] { "ixlalix_sp" };
                case "ipsrs_2": return new[] { "ixlalix_sp" };
                case "getsaplog": return new[] { "ixlalix_sp", "ixlalix_f00", "ixlalix_f00_parent" };
                case "readvtcbnzb": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "getpzcif": return new[] { "ixlalix_sp", "ixlalix_boiler" };
                case "удалитьэлемзсостав": return new[] { "ixlalix_sp", "ixlalix_q_objects", "ixlalix_q_obj_root" };
                case "логгинпоэтапампаркпз": return new[] { "ixlalix_sp", "ixlalix_operationcode", "ixlalix_filtercode", "ixlalix_q" };
                case "readpzo": return new[] { "ixlalix_sp", "ixlalix_ipok", "ixlalix_ota", "ixlalix_otb", "ixlalix_tfk", "ixlalix_dn", "ixlalix_pvr_mesid", "ixlalix_id_pstri", "ixlalix_iploc", "ixlalix_mst", "ixlalix_prrv", "ixlalix_polya" };
                case "logexecutetssaloadsqsdaforceexecute": return new[] { "ixlalix_sp" };
                case "readpb": return new[] { "ixlalix_sp", "ixlalix_itbsn", "ixlalix_org" };
                case "поискдоов": return new[] { "ixlalix_sp", "ixlalix_nid_doc", "ixlalix_nid_object", "ixlalix_q_str_msg" };
                case "readpzk": return new[] { "ixlalix_sp", "ixlalix_ipok", "ixlalix_ota", "ixlalix_otb", "ixlalix_tfk", "ixlalix_dn", "ixlalix_pvr_mesid", "ixlalix_id_pstri", "ixlalix_iploc", "ixlalix_mst", "ixlalix_prrv", "ixlalix_roleandpartition", "ixlalix_polya" };
                case "splittask": return new[] { "ixlalix_sp" };
                case "getisp": return new[] { "ixlalix_sp", "ixlalix_q_prov" };
                case "udalspstandpotochnaya": return new[] { "ixlalix_sp", "ixlalix_newid", "ixlalix_id_standardsnpm", "ixlalix_threechznach", "ixlalix_q_результат_" };
                case "getobj_typeforcsat": return new[] { "ixlalix_sp" };
                case "gettoooo": return new[] { "ixlalix_sp", "ixlalix_q_mapvch" };
                case "getsourсecodecontent": return new[] { "ixlalix_sp", "ixlalix_q_aqz_attribute", "ixlalix_q_aqz_objtype", "ixlalix_q_aqz_work_type", "ixlalix_q_aqz_objname" };
                case "корректироватьматериалпо": return new[] { "ixlalix_sp" };
                case "getsize": return new[] { "ixlalix_sp", "ixlalix_q_tt2_itd_id", "ixlalix_q_tt4_name", "ixlalix_q_tt1_name" };
                case "gettt3": return new[] { "ixlalix_sp" };
                case "cm_lmplm": return new[] { "ixlalix_sp", "ixlalix_q_ex_cm", "ixlalix_q_in_cm" };
                case "создсвязсприательными": return new[] { "ixlalix_sp" };
                case "verifydescrip": return new[] { "ixlalix_sp", "ixlalix_verificationcursor" };
                case "getssstandatdlikelastver": return new[] { "ixlalix_sp", "ixlalix_searst" };
                // The joined label contains a space, so an input function name must contain that
                // space in the same place to reach this branch.
                case "cqform1csatform1vid о" + "тчистке": return new[] { "ixlalix_sp", "ixlalix_q_csat_fullnames" };
                case "logs_trade1": return new[] { "ixlalix_sp" };
                case "вывестиоповещениеопустомст" + "иле": return new[] { "ixlalix_sp" };
                case "checkproductstatusbd": return new[] { "ixlalix_sp" };
                case "cm_cpcl": return new[] { "ixlalix_sp", "ixlalix_q_result" };
                case "поискзнамеровывполненныхработ": return new[] { "ixlalix_sp" };
                case "дубллророжденияпзнинпзпереда": return new[] { "ixlalix_sp" };
                case "тэсппупчмп": return new[] { "ixlalix_sp" };
                case "using_wm_attr_fill": return new[] { "ixlalix_sp" };
                case "gnelastversionparent": return new[] { "ixlalix_sp" };
                case "putqs8": return new[] { "ixlalix_sp", "ixlalix_q_result", "ixlalix_idstd" };
                case "removeexactelem": return new[] { "ixlalix_sp", "ixlalix_selectstr" };
                case "m_r_cqdel": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies", "ixlalix_q_cat_standard_parent_cq_id_rows" };
                case "addnewversionend": return new[] { "ixlalix_sp" };
                case "выбразза": return new[] { "ixlalix_sp", "ixlalix_q_incocr" };
                case "контролэквивалентнойдл": return new[] { "ixlalix_sp", "ixlalix_q", "ixlalix_q_parent" };
                case "getnewgroup": return new[] { "ixlalix_sp" };
                case "getclassbyname": return new[] { "ixlalix_sp", "ixlalix_name" };
                case "детализациядлядоу": return new[] { "ixlalix_sp" };
                case "напрагрегатов": return new[] { "ixlalix_sp" };
                case "getssattstasrs": return new[] { "ixlalix_sp" };
                case "getofedsrs": return new[] { "ixlalix_sp" };
                case "gettreeversion": return new[] { "ixlalix_sp" };
                case "поискоткбывп": return new[] { "ixlalix_sp", "ixlalix_q_tempid_buz_parent", "ixlalix_q_irk", "ixlalix_q_zavizd", "ixlalix_q_prov", "ixlalix_q_stand", "ixlalix_q_cq", "ixlalix_q_cm", "ixlalix_difectshifr", "ixlalix_q_status_attr" };
                case "уформироватьфрагментдлядо": return new[] { "ixlalix_sp" };
                case "testnody": return new[] { "ixlalix_sp", "ixlalix_id_yes_obj" };
                case "converttofullprice": return new[] { "ixlalix_sp", "ixlalix_replicatenumber", "ixlalix_pricelistnumber", "ixlalix_q_cat_standard_supplies", "ixlalix_q_source", "ixlalix_q_source_price", "ixlalix_q_standard_dog", "ixlalix_q_standard_parent" };
                case "вернутьналичиеикоторогои": return new[] { "ixlalix_sp" };
                case "получитьппрдф": return new[] { "ixlalix_sp", "ixlalix_q_tmp_cat_ccq", "ixlalix_q_tsa", "ixlalix_s" };
                case "поискотклоненийпоск": return new[] { "ixlalix_sp" };
                case "setttg": return new[] { "ixlalix_sp", "ixlalix_q_data" };
                case "корректироватьтариф": return new[] { "ixlalix_sp", "ixlalix_id_wm_work_list", "ixlalix_id_wm_tarifs" };
                case "okr": return new[] { "ixlalix_sp", "ixlalix_q_prov", "ixlalix_bz", "ixlalix_bz_ook" };
                case "проверитьчислопчпод": return new[] { "ixlalix_sp" };
                case "выборалготаваыдачинаспп": return new[] { "ixlalix_sp", "ixlalix_q_spp_list" };
                case "проверитьстатусзаявкинасо": return new[] { "ixlalix_sp", "ixlalix_q_requestpersonstemp", "ixlalix_q_too" };
                case "исходная_jsontablecommandwith": return new[] { "ixlalix_sp", "ixlalix_query" };
                case "prov": return new[] { "ixlalix_sp", "ixlalix_q_frame_seq" };
                case "gettfindtotalrid": return new[] { "ixlalix_sp", "ixlalix_oid", "ixlalix_macht_provider_id" };
                case "getvalidsizes": return new[] { "ixlalix_sp", "ixlalix_q_aqz_attribute", "ixlalix_q_aqz_objtype", "ixlalix_q_aqz_work_type", "ixlalix_q_aqz_objname", "ixlalix_tchid", "ixlalix_q_окр_zt_filt", "ixlalix_q_wgt" };
                case "поискновыхштрафных": return new[] { "ixlalix_sp" };
                case "считаппатппостроениямку": return new[] { "ixlalix_sp" };
                case "сохранитьфайлиндобщий": return new[] { "ixlalix_sp", "ixlalix_df_codesubject", "ixlalix_df_type_subject", "ixlalix_df_type_content", "ixlalix_df_epofile" };
                case "fad_ok": return new[] { "ixlalix_sp" };
                case "getpzprivall": return new[] { "ixlalix_sp", "ixlalix_lmincol", "ixlalix_lmaxcol", "ixlalix_svnittwowf", "ixlalix_q_nbs" };
                case "создатьважныесоотвключение": return new[] { "ixlalix_sp" };
                case "getpr_spechvan": return new[] { "ixlalix_sp", "ixlalix_q_given" };
                case "получитьнаборисходныхтсадля": return new[] { "ixlalix_sp", "ixlalix_q_simpleroots", "ixlalix_q_object_density", "ixlalix_q_otution_нурмы", "ixlalix_q_recommended_for_deviation", "ixlalix_q_component_materials_csat", "ixlalix_q_specifications" };
                case "дляплановнорм": return new[] { "ixlalix_sp", "ixlalix_q_param" };
                case "lisaktiv": return new[] { "ixlalix_sp" };
                case "truechar": return new[] { "ixlalix_sp", "ixlalix_q_src" };
                case "поискпервичныеккаждой": return new[] { "ixlalix_sp" };
                case "сосдатьлоги": return new[] { "ixlalix_sp", "ixlalix_p1", "ixlalix_p2", "ixlalix_p3", "ixlalix_p4", "ixlalix_p5", "ixlalix_p6" };
                case "getgetstandarderrorparent1": return new[] { "ixlalix_sp", "ixlalix_q_work_list", "ixlalix_idres", "ixlalix_errors", "ixlalix_kind_of_error" };
                case "proverkaimeinypettig": return new[] { "ixlalix_sp" };
                case "arrangematerialnormscsat": return new[] { "ixlalix_sp", "ixlalix_q", "ixlalix_q_parentcq", "ixlalix_q_currentmaterialesnoms", "ixlalix_q_newnoms", "ixlalix_q_settingnoms", "ixlalix_q_settingscsat" };
                case "проверкапередаваемогозаказа": return new[] { "ixlalix_sp", "ixlalix_zakaz_id", "ixlalix_zakaz_descr", "ixlalix_zakaz_coment" };
                case "расчетотходовразныхматериало": return new[] { "ixlalix_sp" };
                case "получитьччостандартовмки": return new[] { "ixlalix_sp", "ixlalix_q_ch_wp_mtr_tmp", "ixlalix_q_ch_reg_neot_tmp" };
                case "getpnzold": return new[] { "ixlalix_sp" };
                case "пересоздатьдопзаписинабранд": return new[] { "ixlalix_sp" };
                case "изменитьданныевсвязиспереда": return new[] { "ixlalix_sp", "ixlalix_q_cat_cmp_tmp" };
                case "collecttoadmin": return new[] { "ixlalix_sp" };
                case "создатьдочлмкис": return new[] { "ixlalix_sp" };
                case "getnametechelem": return new[] { "ixlalix_sp", "ixlalix_q_csat" };
                case "удалитьдопзаписиизкэ": return new[] { "ixlalix_sp" };
                case "заполнитьолинкеобъекттс": return new[] { "ixlalix_sp" };
                case "синхронизироватьсьнвкирие": return new[] { "ixlalix_sp" };
                case "получитьминимальныйсрокиспо": return new[] { "ixlalix_sp", "ixlalix_q_emp", "ixlalix_q_mes", "ixlalix_q_obj", "qstv_sroki_obj" };
                case "получитьразмерыдлядо": return new[] { "ixlalix_sp", "ixlalix_q_objects" };
                case "получитьполнуютоплива": return new[] { "ixlalix_sp", "ixlalix_q_cif" };
                case "поискаррайактических": return new[] { "ixlalix_sp" };
                case "проверитьмин": return new[] { "ixlalix_sp", "ixlalix_q_temp", "ixlalix_q_obj", "ixlalix_q_nb", "ixlalix_flag" };
                case "расчетвспомогательныхмки": return new[] { "ixlalix_sp", "ixlalix_q_objects" };
                case "сформироватькэпоизменениямме": return new[] { "ixlalix_sp" };
                case "дублироватьиизменитьдопзаписит": return new[] { "ixlalix_sp" };
                case "получитьссылкунаэлемент": return new[] { "ixlalix_sp", "ixlalix_q_rownames", "ixlalix_getids", "ixlalix_idres1", "ixlalix_typestd" };
                case "получитьсписокоперстамондочл": return new[] { "ixlalix_sp" };
                case "задатьпереходыдлявнутреннихив": return new[] { "ixlalix_sp" };
                case "получитьминимальныйсрокиспо1": return new[] { "ixlalix_sp", "ixlalix_q_emp", "ixlalix_q_mes", "ixlalix_q_obj", "qstv_sroki_obj" };
                case "updatewm_wall_package": return new[] { "ixlalix_sp", "ixlalix_max_ud", "ixlalix_id_wm_treaty", "ixlalix_id_object_range" };
                case "считатьчлмкдо": return new[] { "ixlalix_sp" };
                case "logs_trade": return new[] { "ixlalix_sp" };
                case "найтиопестандартовспоисх": return new[] { "ixlalix_sp" };
                case "n_a_score_p": return new[] { "ixlalix_sp" };
                case "n_a_score_o": return new[] { "ixlalix_sp" };
                case "извлечьчлмкдосматредо": return new[] { "ixlalix_sp", "ixlalix_q_emp", "ixlalix_q_check" };
                case "getaridinpri": return new[] { "ixlalix_sp" };
                case "обновитьссылканиприобрел": return new[] { "ixlalix_sp", "ixlalix_q_query" };
                case "поискстандартасдублирующим": return new[] { "ixlalix_sp" };
                case "заполнитьфоркомплектыдается": return new[] { "ixlalix_sp" };
                case "получитьвременнуюопературовн": return new[] { "ixlalix_sp" };
                case "pr_ost": return new[] { "ixlalix_sp", "ixlalix_p1", "ixlalix_p2", "ixlalix_p3", "ixlalix_p4", "ixlalix_p5", "ixlalix_sp2" };
                case "получитьроживсборкинаповерхн": return new[] { "ixlalix_sp" };
                case "getvesofclw": return new[] { "ixlalix_sp", "ixlalix_q_ch_cp2_tmp_wcv" };
                case "updatetovar": return new[] { "ixlalix_sp", "ixlalix_q_temp_to" };
                case "getseriwithouwmtts": return new[] { "ixlalix_sp" };
                case "readdiversltsk": return new[] { "ixlalix_sp", "ixlalix_own_organ_id", "ixlalix_select_str" };
                case "getcsatinfo": return new[] { "ixlalix_sp", "ixlalix_q_work_list" };
                case "getidstandarts": return new[] { "ixlalix_sp", "ixlalix_buz" };
                case "createqueryreportqz": return new[] { "ixlalix_sp", "ixlalix_q_attr", "ixlalix_q_order", "ixlalix_q_setting" };
                case "объединитьсписоквремчарван": return new[] { "ixlalix_sp" };
                case "сследжаи": return new[] { "ixlalix_sp", "ixlalix_data_d", "ixlalix_data_p" };
                case "calculatereferencepoint": return new[] { "ixlalix_sp", "ixlalix_q_tbl" };
                case "startprocess": return new[] { "ixlalix_sp", "ixlalix_mesid" };
                case "pr_potrebn_kolrabk": return new[] { "ixlalix_sp", "qst8", "ixlalix_d", "ixlalix_maxstok" };
                case "logs_cat": return new[] { "ixlalix_sp" };
                case "getposleddate": return new[] { "ixlalix_sp" };
                case "leler01_openform": return new[] { "ixlalix_sp" };
                case "yscomparevalues": return new[] { "ixlalix_value1", "ixlalix_value2" };
                case "changeconf": return new[] { "ixlalix_sp" };
                case "ch13_fadnad": return new[] { "ixlalix_sp" };
                case "test_equal_and_add": return new[] { "ixlalix_sp", "ixlalix_q_test", "ixlalix_q_tempcur", "ixlalix_q_tempprev", "ixlalix_needow", "ixlalix_preywovywitt", "ixlalix_do_recheck" };
                // The parts are joined at compile time. The label compares as one string, the same
                // as writing it unsplit.
                case "у" + "даленоедля": return new[] { "ixlalix_sp" };
                case "getsaplogratespis": return new[] { "ixlalix_sp" };
                case "setducmenttypikxml": return new[] { "ixlalix_sp" };
                case "числотсатов": return new[] { "ixlalix_sp" };
                case "числозаказов": return new[] { "ixlalix_sp" };
                case "поискдубнагруд": return new[] { "ixlalix_sp" };
                case "poi": return new[] { "ixlalix_sp" };
                case "rab_dox": return new[] { "ixlalix_sp", "ixlalix_q_doct", "ixlalix_q_dep", "ixlalix_q_kat_pk", "ixlalix_q_type" };
                case "logexecuteompnorms": return new[] { "ixlalix_sp" };
                case "используемаяопротестсатов": return new[] { "ixlalix_sp", "ixlalix_q_select" };
                case "getabsnumber": return new[] { "ixlalix_sp", "ixlalix_number" };
                case "определитьмин": return new[] { "ixlalix_sp", "ixlalix_q_obj", "ixlalix_q_temp", "ixlalix_q_nb", "ixlalix_q_flag" };
                case "m_r_cqdelete": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies", "ixlalix_q_cat_standard_parent_cq_id_rows", "ixlalix_dp_iteratorid" };
                case "выполнитьсравиэкв": return new[] { "ixlalix_sp" };
                case "unionrows": return new[] { "ixlalix_query" };
                case "логгированиесьчд": return new[] { "ixlalix_sp" };
                case "get4p": return new[] { "ixlalix_sp", "ixlalix_q_std_row_ccq_d_header", "ixlalix_q_table_ccq" };
                case "исходная_checkninedzerocases": return new[] { "ixlalix_sp" };
                case "calculateaverage": return new[] { "ixlalix_q_tbl", "ixlalix_row_id" };
                case "расчетконтрольныхчасовдляопц": return new[] { "ixlalix_sp", "ixlalix_q_coding" };
                case "логированиеваджи": return new[] { "ixlalix_sp" };
                case "проверкапринадлжайнокод": return new[] { "ixlalix_sp" };
                case "faf_nad": return new[] { "ixlalix_sp" };
                case "checksize": return new[] { "ixlalix_sp" };
                case "checkinvestments": return new[] { "ixlalix_sp" };
                case "безопаснаяукоднарусфо": return new[] { "ixlalix_sp", "ixlalix_q_кодфо", "ixlalix_q_кодфо_документа" };
                case "checkattcch14": return new[] { "ixlalix_sp" };
                case "m_id_do": return new[] { "ixlalix_sp" };
                case "пересоздатьфктпоминимизированномусггэ": return new[] { "ixlalix_sp" };
                case "создатьфоркомплекты": return new[] { "ixlalix_sp" };
                case "считатьсписокисходныхтсадля": return new[] { "ixlalix_sp", "ixlalix_q_row", "ixlalix_q_work_id", "ixlalix_q_tech_elem", "ixlalix_q_cmp", "ixlalix_csa", "ixlalix_q_csat_parent", "ixlalix_q_scal" };
                case "n_a_potr": return new[] { "ixlalix_sp" };
                case "deletestdat7": return new[] { "ixlalix_sp" };
                case "getrootsopy": return new[] { "ixlalix_sp" };
                case "logs_do": return new[] { "ixlalix_sp" };
                // The third entry is the literal text true, returned as a name like any other.
                // Index 2 gives the string true.
                case "получитьчлмкпоискдо": return new[] { "ixlalix_sp", "ixlalix_q_mapvch", "true" };
                case "canbedigained": return new[] { "ixlalix_sp" };
                case "предварительноеогрис": return new[] { "ixlalix_sp", "ixlalix_q_notif_wm", "ixlalix_q_wm_to", "ixlalix_q_wm_winz", "ixlalix_q_prov", "ixlalix_q_wm_do", "ixlalix_q_wm_defect" };
                case "проверитьприменениетфкпомод": return new[] { "ixlalix_sp" };
                // Nine names, the last six single letters after the prefix. Index 9 or higher
                // gives an empty name.
                case "ls_prodstand": return new[] { "ixlalix_sp", "ixlalix_claddingsknot", "ixlalix_bunkerthawing", "ixlalix_a", "ixlalix_b", "ixlalix_c", "ixlalix_d", "ixlalix_e", "ixlalix_f" };
                case "gettp2": return new[] { "ixlalix_sp" };
                case "проверкапоаоактсдачаагаини": return new[] { "ixlalix_sp", "ixlalix_q_wm_avr", "ixlalix_nid_object", "ixlalix_q_err" };
                case "ошибкипередпереносом": return new[] { "ixlalix_sp", "ixlalix_q_temp_buz_olink", "ixlalix_q_temp_cat_standard_olinks" };
                case "yscastvaluetonumber": return new[] { "ixlalix_string", "ixlalix_maxlength" };
                case "показатьзаконченностьучеткэ": return new[] { "ixlalix_sp" };
                case "yscomparevalucsat": return new[] { "ixlalix_needvalue" };
                case "перегруппироватьвергуморума": return new[] { "ixlalix_sp" };
                case "прискоррабкэ": return new[] { "ixlalix_sp", "ixlalix_q_datest", "ixlalix_q_datefn" };
                case "calculateindorretorlcatalog": return new[] { "ixlalix_sp", "ixlalix_qparent", "ixlalix_qm", "ixlalix_qs", "ixlalix_qz", "ixlalix_qd", "ixlalix_qmwt" };
                case "createmarshrut": return new[] { "ixlalix_sp" };
                case "clearormartor": return new[] { "ixlalix_sp", "qss_matorder", "ixlalix_schetmas" };
                case "ggctppmrpzcyykyprpra": return new[] { "ixlalix_sp", "ixlalix_q_object_density" };
                case "uploadsheetscat": return new[] { "ixlalix_sp", "ixlalix_q_std_def" };
                case "userrole1": return new[] { "ixlalix_sp", "ixlalix_userinterface", "ixlalix_verificationcursor" };
                case "по" + "лучитьссылки": return new[] { "ixlalix_sp" };
                case "дублирование": return new[] { "ixlalix_sp", "ixlalix_q_temp_cat_standard_olinks", "ixlalix_q_temp_buz_olink", "ixlalix_q_colink" };
                case "прогнатьсьнныхвправиламво": return new[] { "ixlalix_sp", "ixlalix_wn_rule_id", "ixlalix_q_parent_id" };
                case "pr_potrebn_kolrabxprost": return new[] { "ixlalix_sp", "qst8", "ixlalix_d", "ixlalix_maxstok" };
                case "пересоздатьдопзаписи": return new[] { "ixlalix_sp", "ixlalix_q_tkini", "ixlalix_q_programfiles", "ixlalix_q_обозна", "ixlalix_q_чертежи", "ixlalix_q_распис" };
                case "расчетдоппродукцииповокупкам": return new[] { "ixlalix_sp", "ixlalix_q_object" };
                case "расчетдоппродукциипоаморт": return new[] { "ixlalix_sp", "ixlalix_q_object" };
                case "выгрузкастраницвыгруженных_i": return new[] { "ixlalix_sp", "ixlalix_dp_pointxweb", "ixlalix_t_rptcommandline" };
                case "checkattributescch": return new[] { "ixlalix_sp" };
                case "удалениехлама": return new[] { "ixlalix_sp" };
                case "передачаплановна2018мки": return new[] { "ixlalix_sp" };
                case "m_setting": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies" };
                case "создатьучзаявдя": return new[] { "ixlalix_sp" };
                case "удалениевключаемых": return new[] { "ixlalix_sp" };
                case "gethashcode": return new[] { "ixlalix_sp", "ixlalix_deepgetting", "ixlalix_sizes", "ixlalix_itd_and_wm_object_model" };
                case "searchrootformultspisok": return new[] { "ixlalix_sp", "ixlalix_q_rows_for_export_id" };
                case "isconclusioncorrect": return new[] { "ixlalix_sp" };
                case "проверить" + "элементы": return new[] { "ixlalix_sp" };
                case "удаление" + "дубликатов": return new[] { "ixlalix_sp" };
                case "assigncommentcategorystand": return new[] { "ixlalix_sp", "ixlalix_idstd", "ixlalix_atr" };
                case "ardefstroforvalswithgivendatesidd": return new[] { "ixlalix_sp" };
                case "m_r_cqpaste": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies", "ixlalix_q_cat_standard_parent_cq_id_rows" };
                case "rqv": return new[] { "ixlalix_sp", "ixlalix_s1", "ixlalix_s2" };
                case "вернутьаккаунтпоимени": return new[] { "ixlalix_sp" };
                case "получитькоэффициент": return new[] { "ixlalix_q_it" };
                case "поискдублейнасказием": return new[] { "ixlalix_sp" };
                case "поискдублейтсавгрупппоформуле": return new[] { "ixlalix_sp" };
                case "getqtycatorder": return new[] { "ixlalix_sp", "ixlalix_supplyid" };
                case "n_a_one": return new[] { "ixlalix_sp" };
                case "gettef": return new[] { "ixlalix_sp" };
                case "sozdiskravrash": return new[] { "ixlalix_sp", "ixlalix_id" };
                case "putq": return new[] { "ixlalix_sp", "ixlalix_var" };
                case "величинасколичества": return new[] { "ixlalix_sp", "ixlalix_q_snapdoc", "ixlalix_p_csat", "ixlalix_q_cat_cmp" };
                case "gettz1": return new[] { "ixlalix_sp", "ixlalix_data" };
                case "определить": return new[] { "ixlalix_sp", "ixlalix_q" };
                case "п" + "ри": return new[] { "ixlalix_sp" };
                case "селектфилсверху": return new[] { "ixlalix_sp" };
                case "обновитьпдсогласноплана": return new[] { "ixlalix_sp" };
                case "сравнениетропе": return new[] { "ixlalix_sp", "ixlalix_q_src", "ixlalix_data_p1_rowid" };
                case "зап" + "олни": return new[] { "ixlalix_sp", "ixlalix_q" };
                case "выгружать": return new[] { "ixlalix_sp", "ixlalix_q_pk" };
                case "снапшотимка": return new[] { "ixlalix_sp" };
                case "setdelitedstatus": return new[] { "ixlalix_sp" };
                case "извлеч" + "ь": return new[] { "ixlalix_sp", "ixlalix_q" };
                case "getparamcsatsrs": return new[] { "ixlalix_sp", "ixlalix_q_param_csat", "ixlalix_q_csat" };
                case "gettemproot": return new[] { "ixlalix_sp" };
                case "дd_груриур": return new[] { "ixlalix_sp" };
                case "readdvzax": return new[] { "ixlalix_sp", "ixlalix_ipspj" };
                case "g_newid": return new[] { "ixlalix_sp" };
                case "tyhtrs": return new[] { "ixlalix_sp" };
                case "dl_eot": return new[] { "ixlalix_sp" };
                case "readdasoe": return new[] { "ixlalix_sp", "ixlalix_idppstri" };
                case "readdp35": return new[] { "ixlalix_sp" };
                case "formqtncinrecipetrog": return new[] { "ixlalix_sp" };
                case "создатьссылку": return new[] { "ixlalix_sp", "ixlalix_q" };
                case "arrangingpossolutioncatalogstandards": return new[] { "ixlalix_sp" };
                case "getgetstandarderrorparent": return new[] { "ixlalix_sp", "ixlalix_q_work_list", "ixlalix_idres", "ixlalix_state", "ixlalix_stand", "ixlalix_errors" };
                case "th_prod01": return new[] { "ixlalix_sp", "ixlalix_thuringies", "ixlalix_prodstandard", "ixlalix_zoeslisz", "ixlalix_zsdoesgb", "ixlalix_hsbles", "ixlalix_hsbles2" };
                case "calc_buf_stoimost": return new[] { "ixlalix_sp" };
                case "getnewobjid": return new[] { "ixlalix_sp" };
                case "узнатьпровайдеравсогласове": return new[] { "ixlalix_sp" };
                case "уволитьувядяровскова": return new[] { "ixlalix_sp" };
                case "исходная_jsontable": return new[] { "ixlalix_sp", "ixlalix_query" };
                case "справочникaspnetdb": return new[] { "ixlalix_sp", "ixlalix_md_id", "ixlalix_aspnetpatientid", "ixlalix_loggdid" };
                case "уч" + "вэоц": return new[] { "ixlalix_sp" };
                case "показатьрезультат": return new[] { "ixlalix_sp", "ixlalix_param_code" };
                case "старыйновый": return new[] { "ixlalix_iserial" };
                case "nad2vlist_all": return new[] { "ixlalix_sp" };
                case "nad2vlist_2010": return new[] { "ixlalix_sp" };
                case "nad2vlist_1011": return new[] { "ixlalix_sp" };
                case "gettsatfortype": return new[] { "ixlalix_sp", "ixlalix_q_tsa" };
                case "getquality": return new[] { "ixlalix_sp" };
                case "proverityear": return new[] { "ixlalix_sp" };
                case "logexecutesqs1": return new[] { "ixlalix_sp" };
                case "удалитьвременнуюопературовн": return new[] { "ixlalix_sp" };
                case "формированиепри": return new[] { "ixlalix_sp" };
                case "выявитьтоммывнихалафие": return new[] { "ixlalix_sp" };
                case "проверить" + "лоток": return new[] { "ixlalix_sp", "ixlalix_p_csat", "ixlalix_p_cq", "ixlalix_p_mtr" };
                case "деталкэп": return new[] { "ixlalix_sp" };
                case "квыгрузке": return new[] { "ixlalix_sp" };
                case "m_makevers": return new[] { "ixlalix_sp" };
                case "findbadkontr": return new[] { "ixlalix_sp" };
                case "csatwtwaspidmasssearch": return new[] { "ixlalix_sp", "ixlalix_q_string" };
                case "findneatrq": return new[] { "ixlalix_sp" };
                case "m_fill_storage": return new[] { "ixlalix_sp", "ixlalix_id_doc" };
                case "setdeletedwm": return new[] { "ixlalix_sp" };
                case "checkdoubled": return new[] { "ixlalix_sp" };
                case "m_unid_wm_in_cat": return new[] { "ixlalix_sp" };
                case "невыполненииспоиам": return new[] { "ixlalix_sp" };
                case "переносотходоввэц": return new[] { "ixlalix_sp", "ixlalix_cat_standard_parent_id", "ixlalix_th_tmp_complex_sector" };
                case "checkattributescch2": return new[] { "ixlalix_sp" };
                case "getchvalobjmodelchild": return new[] { "ixlalix_sp" };
                case "ссылкаpmud0051": return new[] { "ixlalix_sp" };
                // Same as ls_prodstand with ixlalix_z added at the end. The first nine positions
                // match that list and index 9 gives ixlalix_z here.
                case "ls_prodstandy": return new[] { "ixlalix_sp", "ixlalix_claddingsknot", "ixlalix_bunkerthawing", "ixlalix_a", "ixlalix_b", "ixlalix_c", "ixlalix_d", "ixlalix_e", "ixlalix_f", "ixlalix_z" };
                case "dspread": return new[] { "ixlalix_sp" };
                case "edzajonl": return new[] { "ixlalix_sp", "ixlalix_ownerid" };
                case "getwcchb2": return new[] { "ixlalix_sp" };
                case "грязныепопалиредально": return new[] { "ixlalix_sp" };
                case "перевестирдсвнорму": return new[] { "ixlalix_sp", "ixlalix_q_ikc" };
                case "m_r_cqupdate": return new[] { "ixlalix_sp", "ixlalix_q_cat_standard_supplies", "ixlalix_q_cat_standard_parent_cq_id_rows" };
                case "вамплановоеназначениебонус": return new[] { "ixlalix_sp", "ixlalix_q_prov", "ixlalix_q_punkt_berushie", "ixlalix_q_equioalentnoy" };
                case "externaltables": return new[] { "ixlalix_sp" };
                case "checkparentnadd": return new[] { "ixlalix_sp", "ixlalix_qz_mdprod_ttd_bdn" };
                case "getcoatingnor": return new[] { "ixlalix_sp", "ixlalix_q_o", "ixlalix_q_kz", "ixlalix_nb" };
                case "suprocstoimportga": return new[] { "ixlalix_sp" };
                case "renumbertrdoutputqs": return new[] { "ixlalix_sp", "ixlalix_q_std_def" };
                case "проверитьчасыпомнал": return new[] { "ixlalix_sp" };
                case "ch1303_ok": return new[] { "ixlalix_sp" };
                // A label in another script does not match the Latin constructor case of similar
                // sound. The constructor compares its own labels first, and this one is reached
                // only when they all miss.
                case "позитивокруглить": return new[] { "qsdachislo" };
                case "позитивокруглитвверх": return new[] { "qsdachislo" };
                // For instances this label is reached only when clear is not listed in the
                // constructor switch, which it is. It therefore serves only direct calls to this
                // static method, returning the bare qsdachislostrok.
                case "clear": return new[] { "qsdachislostrok" };
                case "error": return new[] { "qsdasoobshcheniy" };
                // Distinct from the truepred label earlier. The label is matched exactly, so
                // thruepred returns qsdaformula and truepred returns qsdaool.
                case "thruepred": return new[] { "qsdaformula" };
                // Direct calls get the two bare names. Instances built for givenparameter use the
                // constructor's own list with numbering instead.
                case "givenparameter": return new[] { "qsdaimyaparametra", "qsdazadannoe" };
                case "лупи": return new[] { "ixlalix_sp", "ixlalix_q" };
                // Reached only through direct static calls for the same reason as clear. It
                // returns qsdausloviepusto and qsdapozi without suffixes.
                case "iff": return new[] { "qsdausloviepusto", "qsdapozi" };
                // The final labelled entry. Like iff, it matters only to direct callers, because
                // the constructor handles leftstr itself.
                case "leftstr": return new[] { "qsdastroka", "qsdakolvosimvolov" };
                // Unknown names land here. The result always has six slots, so an instance on the
                // fixed path gives empty names for indices 0 to 5, and the indexer's bounds check
                // supplies empty names for index 6 and up.
                default:
                    // This local shares the field's name but is unrelated. The method is static
                    // and only sets the size of the placeholder array.
                    int numberOfParameters = 6;
                    // A new string array starts filled with null. The loop below is what turns
                    // those slots into empty strings.
                    string[] result = new string[numberOfParameters];
                    // Runs exactly six times, once per slot, from index 0 to 5.
                    for (var number_of_param = 0; number_of_param < numberOfParameters; number_of_param++)
                    {
                        // Replacing null with an empty string means callers and the indexer get ""
                        // for unknown names. Checks such as string.IsNullOrEmpty give the same
                        // answer either way.
                        result[number_of_param] = string.Empty;
                    }

                    // A fresh array on every call, so an instance that receives it owns it alone.
                    return result;
            }
        }
    }
}
