/*
 * Turns parser contexts for function calls into display names such as "Sum()". Each overload
 * checks the context's token accessors one after another and returns the name for the first token
 * present, or "Unknown()" if none is found. Nothing is cached or shared, so the methods can be
 * called in any order.
 */
using Dorretor;

namespace Dorretor.AST
{
    public static class FunctionContext
    {
        /// <summary>
        /// Handles the set-expression function rule. Each accessor returns null when its token is
        /// absent, so a non-null result means that keyword appears in the context and the first
        /// match decides the name. A null node throws a NullReferenceException at the first
        /// accessor call.
        /// </summary>
        public static string GetFunctionName(QlikParser.SetExpressionFunctionsContext node)
        {
            // FirstSortedValue and Mode are tested before the grouped functions. The order only
            // matters if one context could hold more than one of these tokens.
            if (node.FIRST_SORTED_VALUE() != null)
            {
                return "FirstSortedValue()"; 
            }
            else if (node.MODE() != null)
            {
                return "Mode()";
            }
            // Aggregation Functions - Set 1. 
            else if (node.MAX() != null)
            {
                return "Max()";
            }
            else if (node.MIN() != null)
            {
                return "Min()";
            }
            else if (node.ONLY() != null)
            {
                return "Only()";
            }
            else if (node.SUM() != null)
            {
                return "Sum()";
            }
            else if (node.COUNT() != null)
            {
                return "Count()";
            }
            else if (node.MISSING_COUNT() != null)
            {
                return "MissingCount()";
            }
            else if (node.NULL_COUNT() != null)
            {
                return "NullCount()";
            }
            else if (node.NUMERIC_COUNT() != null)
            {
                return "NumericCount()";
            }
            else if (node.TEXT_COUNT() != null)
            {
                return "TextCount()";
            }
            // Aggregation Functions - Set 2.
            else if (node.AVG() != null)
            {
                return "Avg()";
            }
            else if (node.CORREL() != null)
            {
                return "Correl()";
            }
            else if (node.FRACTILE() != null)
            {
                return "Fractile()";
            }
            else if (node.FRACTILE_EXC() != null)
            {
                return "FractileExc()";
            }
            else if (node.KURTOSIS() != null)
            {
                return "Kurtosis()";
            }
            else if (node.LINEST_R2() != null)
            {
                return "LinEst_R2()";
            }
            else if (node.LINEST_DF() != null)
            {
                return "LinEst_Df()";
            }
            else if (node.LINEST_F() != null)
            {
                return "LinEst_F()"; 
            }
            else if (node.LINEST_M() != null)
            {
                return "LinEst_M()";
            }
            else if (node.LINEST_SEB() != null)
            {
                return "LinEst_seb()";
            }
            else if (node.LINEST_SEM() != null)
            {
                return "LinEst_sem()";
            }
            else if (node.LINEST_SEY() != null)
            {
                return "LinEst_sey()";
            }
            else if (node.LINEST_SSREG() != null)
            {
                return "LinEst_ssreg()";
            }
            else if (node.LINEST_SSRESID() != null)
            {
                return "LinEst_ssresid()";
            }
            else if (node.MEDIAN() != null)
            {
                return "Median()";
            }
            else if (node.SKEW() != null)
            {
                return "Skew()";
            }
            else if (node.STDEV() != null)
            {
                return "Stdev()";
            }
            else if (node.STERR() != null)
            {
                return "Sterr()";
            }
            else if (node.STEYX() != null)
            {
                return "Steyx() "; 
            }
            // Aggregation Functions - Set 3.(String)
            else if (node.CONCAT() != null)
            {
                return "Concat()";
            }
            else if (node.MAX_STRING() != null)
            {
                return "MaxString()";
            }
            else if (node.MIN_STRING() != null)
            {
                return "MinString()";
            }
            else if (node.GEOREDUCEGEOMETRY() != null)
            {
                return "GeoReduceGeometry()";
            }
            else
            {
                return "Unknown()";
            }
        }

        /// <summary>
        /// Same first-match scheme for the keyword-function rule, from Above() to HRank(). Each
        /// branch returns a fixed string and never reads argument tokens.
        /// </summary>
        public static string GetFunctionName(QlikParser.KeywordFunctionsContext node)
        {
            if (node.ABOVE() != null)
            {
                return "Above()";
            }
            else if (node.IRR() != null)
            {
                return "IRR()";
            }
            else if (node.NPV() != null)
            {
                return "NPV()";
            }
            else if (node.XIRR() != null)
            {
                return "XIRR()";
            }
            else if (node.XNPV() != null)
            {
                return "XNPV()";
            }
            else if (node.ROWNO() != null)
            {
                return "RowNo()";
            }
            else if (node.BELOW() != null)
            {
                return "Below()";
            }
            else if (node.BOTTOM() != null)
            {
                return "Bottom()";
            }
            else if (node.TOP() != null)
            {
                return "Top()";
            }
            else if (node.NOOFROWS() != null)
            {
                return "NoOfRows()";
            }
            else if (node.AFTER() != null)
            {
                return "After()";
            }
            else if (node.BEFORE() != null)
            {
                return "Before()";
            }
            else if (node.FIRST() != null)
            {
                return "First()";
            }
            else if (node.LAST() != null)
            {
                return "Last()";
            }
            else if (node.COLUMNNO() != null)
            {
                return "ColumnNo()";
            }
            else if (node.NOOFCOLUMNS() != null)
            {
                return "NoOfColumns()";
            }
            else if (node.RANK() != null)
            {
                return "Rank()";
            }
            else if (node.HRANK() != null)
            {
                return "HRank()";
            }
            else
            {
                return "Unknown()";
            }
        }
    }
}
